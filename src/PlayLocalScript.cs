/*
 * Menu toggles that each flip a static match setting and show the new state in a UI label. The
 * values are static, so other scenes can read them after this menu is gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayLocalScript : MonoBehaviour
{
    public GameObject modeTextObject;
    public GameObject arenaTextObject;
    public GameObject aiTextObject;
    public GameObject serverTextObject;
    /// <summary>
    /// Starts true, so the first setgameMode call switches the label to Singleplayer.
    /// </summary>
    public static bool isLocalMultiplayer = true;
    public static int arenaIndex = 1;
    public static bool isUsingAI = true;
    public static string serverName = "myserver";
    private Text aiTextField;
    private Text modeTextField;

    void Start()
    {
        // Start must run before setgameMode or setAI, because both write through these cached Text
        // components.
        aiTextField = aiTextObject.GetComponent<Text>();
        modeTextField = modeTextObject.GetComponent<Text>();
    }

    public void setgameMode()
    {
        isLocalMultiplayer = !isLocalMultiplayer;
        if (isLocalMultiplayer)
        {
            modeTextField.text = "Local Multiplayer";
        }
        else
        {
            modeTextField.text = "Singleplayer";
        }
    }

    public void setAI()
    {
        isUsingAI = !isUsingAI;
        if (isUsingAI)
        {
            aiTextField.text = "On";
        }
        else
        {
            aiTextField.text = "Off";
        }
    }
}
