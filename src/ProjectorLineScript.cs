/*
 * Each frame, stretches this object vertically to twice the ball's height, and keeps looking for
 * the ball by tag until one exists.
 */
using UnityEngine;

public class ProjectorLineScript : MonoBehaviour {

	private GameObject ballObject;

	void Update () {

		if (ballObject == null) {
			ballObject = GameObject.FindWithTag ("Ball");
		}

		if (ballObject != null) {
			transform.localScale = new Vector3 (0.05f, ballObject.transform.position.y * 2f, 0f);
		}
	}
}
