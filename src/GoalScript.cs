/*
 * Goal trigger: when an object tagged Ball enters, it spawns an explosion at the ball and tells
 * the GameController which goal was hit; the controller counts it only on the server.
 */
using UnityEngine;
using UnityEngine.Networking;

public class GoalScript : NetworkBehaviour {
	public bool m_isGoalBlue;
	public GameObject explosionObject;
	public GameObject gameControllerObject;
	private GameController gameControllerScript;


	// Use this for initialization
	void Start () 
	{
		gameControllerScript = gameControllerObject.GetComponent<GameController>();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Ball") 
		{
			Instantiate (explosionObject, other.transform.position, other.transform.rotation);
			gameControllerScript.setGoalCount (m_isGoalBlue);
		}
	}


}
