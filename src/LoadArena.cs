/*
 * Replaces all loaded scenes with the scene whose name is passed in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadArena : MonoBehaviour {
       
	public void loadArena(string Arena)
    {
        SceneManager.LoadScene(Arena, LoadSceneMode.Single);
    }

}
