/*
 * Main menu: shows the stored name (default "Enter your name") and XP (default 0) from
 * PlayerPrefs, saves the typed name under "name" and quits on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {
	public Text UsernameTextField;
	public Text UsernameSaveTextField;
	public Text XPPointsTextField;


	// Use this for initialization
	void Start () 
	{
		string playerName = PlayerPrefs.GetString ("name", "Enter your name");

		UsernameTextField.text = "" + playerName;

		int xp = PlayerPrefs.GetInt("xp", 0);

		XPPointsTextField.text = "XP " + xp;
	}

	public void savePlayerName()
	{
		string name = UsernameSaveTextField.text;

		PlayerPrefs.SetString ("name", name);
	}

	public void pushExitButton()
	{
		Application.Quit ();
	}
}
