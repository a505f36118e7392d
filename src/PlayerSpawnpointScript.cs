using UnityEngine;

/// <summary>
/// An online spawn point; a player may be put here while no player stands inside its trigger.
/// </summary>
public class PlayerSpawnpointScript : MonoBehaviour {
	private int m_playersInside;

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Player") {
			m_playersInside++;
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.gameObject.tag == "Player") {
			m_playersInside--;
		}
	}

	public bool canSpawnPlayer () {
		return m_playersInside == 0;
	}
}
