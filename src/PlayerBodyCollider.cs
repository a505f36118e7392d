using UnityEngine;

/// <summary>
/// Has no logic; it only marks the player's body object.
/// </summary>
public class PlayerBodyCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
