/*
 * Turns a registered hit into a ball velocity and shares it over the network. After
 * setNormalHit(true), the next physics step aims from the player toward the ball, clamps the
 * vertical part and scales it by the player's forward speed, or by a fixed 50 while kicking. The
 * local player sets the ball's velocity at once. The server then relays it to clients through
 * RpcAddClientForce, and a client sends it to the server through CmdAddForceOnlyToServer.
 */
using UnityEngine;
using UnityEngine.Networking;

/*
 * Summary:
 *  This script does the following
 *  - Finds ball's position relative to player when a hit is registered
 *  - Nudges the ball in the required direction of the ball relative to player
 * 
 */

public class PlayerKickScript : NetworkBehaviour {
	[SyncVar] private GameObject m_ballObject;
	private PlayerMovementScript movementScript;
	private float m_KickForce = 10f;
	private Rigidbody m_rb;
	private Rigidbody m_rbBall;
	private float m_hitTime;
	private float m_measuredSpeed;
	private bool m_isNormalHit = false;
	private bool m_isKickHit = false;
	private bool m_isOtherPlayerHit = false;


	void Start () {
		m_rb = GetComponentInParent<Rigidbody>();
		movementScript = GetComponent<PlayerMovementScript>();
	}
	
	void FixedUpdate () {
		if (m_isNormalHit == true) {
			// This is the z of the velocity in the player's local frame, so moving backward into
			// the ball gives a negative speed and sends the ball toward the player.
			m_measuredSpeed = this.transform.InverseTransformDirection (m_rb.velocity).z;

			if ((m_rbBall==null)&&(GameObject.FindWithTag ("Ball")!=null)) {
				m_ballObject = GameObject.FindWithTag ("Ball");
				m_rbBall = m_ballObject.GetComponent<Rigidbody> ();
			}

			Vector3 forceDirection = (m_ballObject.transform.position - this.transform.position);
			forceDirection.Normalize ();
			// The y is lowered after normalizing, so the vector is no longer unit length; a ball
			// straight above, (0,1,0), becomes y 0.85 and is then clamped to 0.32.
			forceDirection = new Vector3 (forceDirection.x, forceDirection.y - 0.15f, forceDirection.z);

			if (forceDirection.y > 0.32f) {
				forceDirection = new Vector3 (forceDirection.x, 0.32f, forceDirection.z);
			}

			if (forceDirection.y < -0.1f) {
				forceDirection = new Vector3 (forceDirection.x, -0.1f, forceDirection.z);
			}

			// A forward speed of 10 gives a multiplier of 13.
			float speedMultiplier = m_measuredSpeed * 1.3f;
			float forceMultiplier = 1f;

			if (movementScript.getKicking() == true) {
				speedMultiplier = 50f;
				forceMultiplier = 1f;
			}
		
			Vector3 angularVel = m_rbBall.angularVelocity;
			Vector3 ballpos = m_ballObject.transform.position;


			if(isLocalPlayer)
				m_rbBall.velocity = forceDirection * (forceMultiplier*speedMultiplier);

			if(isServer)
				RpcAddClientForce(forceDirection, ballpos, angularVel, forceMultiplier, speedMultiplier);
			else if(isLocalPlayer)
				CmdAddForceOnlyToServer(forceDirection, ballpos, angularVel, forceMultiplier, speedMultiplier);
		
			// Clearing the flag makes each hit apply once.
			m_isNormalHit = false;
		}

		
	}


	[Command]
	public void CmdAddForceOnlyToServer(Vector3 direction, Vector3 ballpos, Vector3 angularVel, float forceValue, float speed)
	{
		if (m_ballObject==null) {
			m_ballObject = GameObject.FindWithTag ("Ball");
		}
		
		// The sender's ball position is applied before the velocity, so the receiver's ball starts
		// from the same point.
		m_ballObject.transform.position = ballpos;
		m_ballObject.GetComponent<Rigidbody> ().velocity = direction*(forceValue*speed);
		
		m_ballObject.GetComponent<Rigidbody> ().angularVelocity = angularVel;

	}
	
	[Command]
	public void CmdAddForce(Vector3 direction, Vector3 ballpos, Vector3 angularVel, float forceValue, float speed)
	{
		RpcAddClientForce (direction, ballpos, angularVel, forceValue, speed);
	}
	
	[ClientRpc]
	public void RpcAddClientForce(Vector3 direction, Vector3 ballpos, Vector3 angularVel, float forceValue, float speed)
	{
		if (m_ballObject==null) {
			m_ballObject = GameObject.FindWithTag ("Ball");
		}


		m_ballObject.transform.position = ballpos;
		m_ballObject.GetComponent<Rigidbody> ().velocity = direction*(forceValue*speed);
		
		m_ballObject.GetComponent<Rigidbody> ().angularVelocity = angularVel;
		
	}

	public void setNormalHit(bool isNormalHit) {
		m_isNormalHit = isNormalHit;
	}
}
