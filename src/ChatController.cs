/*
 * Passes a chat button id to the local player's ChatScript, finding that player among objects
 * tagged Player.
 */
using UnityEngine;

public class ChatController : MonoBehaviour {

    private GameObject playerObject;

    public void getChatInput(int chatId)
    {

        // The search runs only while nothing is cached, so later presses reuse the stored object.
        if (playerObject == null)
        {
            GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Player");
            for (int i = 0; i < gameObjects.Length; i++ )
            {
                if (gameObjects[i].GetComponent<PlayerNetController>().isLocalPlayer)
                {
                    playerObject = gameObjects[i];
                }
            }
        }

        playerObject.GetComponent<ChatScript>().pressedChatBtn(chatId);
    }
}
