/*
 * When anything enters this trigger, the ring fills the player's boost, has the fly controller
 * spawn the next ring, and destroys itself.
 */
using UnityEngine;

public class Ring : MonoBehaviour {
	private GameObject flymodeController;
	private GameObject player;
	private bool isLocked = false;

	// Use this for initialization
	void Start () {
		flymodeController = GameObject.FindWithTag ("Fly");
		player = GameObject.FindWithTag ("Player");
	}
	
	void OnTriggerEnter(Collider other){
		// Only the first contact counts, because Destroy takes effect only at the end of the
		// frame.
		if (!isLocked) {
			isLocked = true;
			player.GetComponent<PlayerMovementScript>().setBoostValue(100f);
			player.GetComponent<PlayerMovementScript>().setboostDisplayFull();
			flymodeController.GetComponent<FlyModeController> ().catchRing ();
			Destroy (gameObject);
		}
	}
}
