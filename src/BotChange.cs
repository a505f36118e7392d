/*
 * Lets UI buttons step a bot count between 1 and 3. Each step shows a difficulty label and stores
 * the count in PlayerPrefs under BotCount, which is reset to 1 on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class BotChange : MonoBehaviour {

	public Text botText;
	private int botCount = 1;
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("BotCount", 1);
	}
	public void plus () {
		if (botCount < 3) {
			botCount++;
			setText();
		}
	}
	public void minus() {
		if (botCount > 1) {
			botCount--;
			setText();
		}
	}
	/// <summary>
	/// Only values 1 to 3 reach here, because plus and minus check those bounds.
	/// </summary>
	private void setText(){
		switch (botCount) {
		case 1:
			botText.text = "EASY\n\n1 BOT";
			PlayerPrefs.SetInt ("BotCount", 1);
			break;
		case 2:
			botText.text = "HARD\n\n2 BOTS";
			PlayerPrefs.SetInt ("BotCount", 2);
			break;
		case 3:
			botText.text = " SERIOUSLY ?\n\n3 BOTS";
			PlayerPrefs.SetInt ("BotCount", 3);
			break;
		}
	}
}
