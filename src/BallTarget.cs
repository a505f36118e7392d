/*
 * Keeps this object 2.8 units from the ball on the side away from the goal target, recomputed
 * every frame from both positions.
 */
using UnityEngine;

public class BallTarget : MonoBehaviour {

	public GameObject goalTarget;
	public GameObject ball;

	private Vector3 v3Target;
	private Rigidbody rbBall;
	private float ballSpeed;
	// Use this for initialization
	void Start () {
		rbBall = ball.GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
		ballSpeed = transform.InverseTransformDirection (rbBall.velocity).z;
		v3Target = ball.transform.position - goalTarget.transform.position;
		// With the goal target at the origin and the ball at (10,0,0), this gives (12.8,0,0).
		transform.position = ball.transform.position + v3Target.normalized * 2.8f;
	}
}
