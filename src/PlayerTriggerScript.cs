using UnityEngine;

public class PlayerTriggerScript : MonoBehaviour {

	public bool m_isFrontCollider;
	PlayerMovementScript movementScript;
	SP_KickScript kickScript;
	PlayerKickScript netKickScript;
	// Use this for initialization
	void Start () {
		movementScript = GetComponentInParent<PlayerMovementScript> ();
		kickScript = GetComponentInParent<SP_KickScript> ();
		netKickScript = GetComponentInParent<PlayerKickScript> ();
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Ball") {
			// Any ball contact with this trigger sets a normal hit on the parent kick script,
			// front or rear collider alike: the single-player one or, on an online car, the network one.
			if (kickScript != null) {
				kickScript.setNormalHit(true);
			} else {
				netKickScript.setNormalHit(true);
			}
		}
	}
	/// <summary>
	/// Stay fires every physics step while touching ground, so the grounded flag is set again each
	/// step; Exit clears it for this collider's own side only.
	/// </summary>
	void OnTriggerStay(Collider other){
		if (other.gameObject.tag == "GroundRed" || other.gameObject.tag == "GroundBlue") {
			if (m_isFrontCollider){
				movementScript.setGroundedFront(true); 
			}
			else{
				movementScript.setGroundedRear(true);
			}
		}
	}
	void OnTriggerExit(Collider other){
		if (other.gameObject.tag == "GroundRed" || other.gameObject.tag == "GroundBlue") {
			if (m_isFrontCollider){
				movementScript.setGroundedFront(false);
			}
			else{
				movementScript.setGroundedRear(false);
			}
		}
	}
}
