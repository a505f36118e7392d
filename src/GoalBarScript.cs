/*
 * Drives a goal bar's Animator. It idles in its team colour, plays the blinking clip when a
 * Ball-tagged object enters this trigger, and goes back to idle once 4 seconds have passed.
 */
using UnityEngine;

public class GoalBarScript : MonoBehaviour {

	public GameObject goal;
	public bool isBlue;

	private Animation goalMeshAnim;
	private bool isBlinkingReady = false;
	private float blinkStartTime;

	// Use this for initialization
	void Start () {

		if (isBlue) {
			goal.GetComponent<Animator> ().Play ("GoalBarIdleBlue");
		} else {
			goal.GetComponent<Animator> ().Play ("GoalBarIdleRed");
		}

	}
	
	// Update is called once per frame
	void Update () {
		// OnTriggerEnter only sets the flag, and this block handles it, so the start time is taken
		// from Time.time in Update.
		if (isBlinkingReady) {
			blinkStartTime = Time.time;
			isBlinkingReady = false;
			if (isBlue) {
				goal.GetComponent<Animator> ().Play ("GoalBarBlue");
			} else {
				goal.GetComponent<Animator> ().Play ("GoalBarRed");
			}
		} else if (blinkStartTime + 4.0f < Time.time && blinkStartTime + 10.0f > Time.time) {
			if (isBlue) {
				goal.GetComponent<Animator> ().Play ("GoalBarIdleBlue");
			} else {
				goal.GetComponent<Animator> ().Play ("GoalBarIdleRed");
			}
		}
	}

	void OnTriggerEnter(Collider other){
		
		if (other.gameObject.tag == "Ball") {
			isBlinkingReady = true;
		}
	}
	
}
