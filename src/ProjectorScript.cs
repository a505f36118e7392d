/*
 * Keeps this object at height 0.1 under the ball's x and z, and looks the ball up by tag until one
 * is found.
 */
using UnityEngine;

public class ProjectorScript : MonoBehaviour {

	private GameObject ballObject;

	// Update is called once per frame
	void Update () {

		if (ballObject == null) {
			ballObject = GameObject.FindWithTag("Ball");
		}

		if (ballObject != null) {

			transform.position = new Vector3 (ballObject.transform.position.x, 0.1f, ballObject.transform.position.z);
		}

	}
}
