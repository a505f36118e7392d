/*
 * Respawns a pickup: once its child is deactivated, the time is recorded and the child reactivated
 * after m_pickupSpawnTime seconds, e.g. disabled at 50 s, back after 60 s.
 */
using UnityEngine;

public class ItemScript : MonoBehaviour {
	private float m_disabledStartTime;
	private bool m_isActiveTimer;

	public float m_pickupSpawnTime = 10.0f;

	public GameObject m_pickupChild;


	// Update is called once per frame
	void Update () 
	{
		if (!m_pickupChild.activeSelf && m_isActiveTimer == false) 
		{
			m_disabledStartTime = Time.time;

			m_isActiveTimer = true;
		}
		else if (m_disabledStartTime + m_pickupSpawnTime < Time.time) 
		{
			
			m_pickupChild.SetActive (true);

			m_isActiveTimer = false;
		}
	}



}
