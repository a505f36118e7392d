/*
 * Scales this label in proportion to its distance from the main camera's view plane, so its size
 * on screen stays about the same.
 */
using UnityEngine;

public class ScaleLabelScript : MonoBehaviour {
	private Camera cam;
	private Vector3 m_initialScale;
	private float m_objectScaleValue = 0.05f;
	// Use this for initialization
	void Start () {
		m_initialScale = transform.localScale;
		if (cam == null) {
			cam = Camera.main; 
		}	
	}
	
	// Update is called once per frame
	void Update () {
		Plane p = new Plane (cam.transform.forward, cam.transform.position);
		float distance = p.GetDistanceToPoint (transform.position);
		// At a distance of 20 the factor is 20 × 0.05 = 1, so the label keeps its initial scale.
		transform.localScale = m_initialScale * distance * m_objectScaleValue;
	}
}
