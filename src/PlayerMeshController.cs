/*
 * Animates a vehicle's wheel meshes each frame from the player object's physics and steering
 * input. Start caches the player's Rigidbody and PlayerMovementScript, which Update then uses.
 * Update turns the rigidbody's velocity into a forward speed and passes the current turn value to
 * wheelHandler, which spins all four wheels and sets the front wheels' yaw.
 */
using UnityEngine;

public class PlayerMeshController : MonoBehaviour {

public GameObject playerObject;
private Rigidbody m_rb;
private PlayerMovementScript playerscript;

private float m_measuredSpeed; //forward speed
  // Use this for initialization
  void Start () {
		m_rb = playerObject.GetComponent<Rigidbody>();
		playerscript = playerObject.GetComponent<PlayerMovementScript>();
	}

//	-----------------------------------------	wheels -------------------------
public GameObject wheelLeftRear;
public GameObject wheelLeftFront;
public GameObject wheelRightRear;
public GameObject wheelRightFront;

// Update is called once per frame
void Update () {
		// Velocity is in world space, so it is converted into this object's local frame; z is then
		// forward speed, negative when reversing.
		m_measuredSpeed = transform.InverseTransformDirection(m_rb.velocity).z;

		wheelHandler(playerscript.getTurnValue());
	}

	void wheelHandler(float turn){
		//rotation
		//right should be clockwise

		float speedMod = 100f; //speed for spin of wheels, sorta random

		// Left and right wheels turn with opposite signs; at 2 units/s and 60 fps each turns about
		// 3.3 degrees per frame.
		wheelLeftFront.transform.Rotate(Vector3.forward, -m_measuredSpeed*speedMod*Time.deltaTime);
		wheelLeftRear.transform.Rotate(Vector3.forward, -m_measuredSpeed*speedMod*Time.deltaTime);

		wheelRightFront.transform.Rotate(Vector3.forward, m_measuredSpeed*speedMod*Time.deltaTime);
		wheelRightRear.transform.Rotate(Vector3.forward, m_measuredSpeed*speedMod*Time.deltaTime);

		// Turn values within ±0.01 count as straight; otherwise both front wheels shift a fixed 20
		// degrees from their rest yaw of 90 and -90, not in proportion to turn.
		if(turn < -0.01f)
		{
			// Only yaw is replaced; x and z are read back so the spin applied above is kept.
			wheelRightFront.transform.localEulerAngles = new Vector3 (wheelRightFront.transform.localEulerAngles.x, 70f, wheelRightFront.transform.localEulerAngles.z);
			wheelLeftFront.transform.localEulerAngles = new Vector3 (wheelLeftFront.transform.localEulerAngles.x, -110f, wheelLeftFront.transform.localEulerAngles.z);
		}
		else
			if (turn > 0.01f)
			{
				wheelRightFront.transform.localEulerAngles = new Vector3(wheelRightFront.transform.localEulerAngles.x, 110f, wheelRightFront.transform.localEulerAngles.z);
				wheelLeftFront.transform.localEulerAngles = new Vector3(wheelLeftFront.transform.localEulerAngles.x, -70f, wheelLeftFront.transform.localEulerAngles.z);
			}
			else //default / reset
			{
				wheelRightFront.transform.localEulerAngles = new Vector3(wheelRightFront.transform.localEulerAngles.x, 90f, wheelRightFront.transform.localEulerAngles.z);
				wheelLeftFront.transform.localEulerAngles = new Vector3(wheelLeftFront.transform.localEulerAngles.x, -90f, wheelLeftFront.transform.localEulerAngles.z);
			}
	}
//	-----------------------------------------	wheels -------------------------

}
