/*
 * Sends preset chat lines shown in six stacked text fields on every client. Start finds the fields
 * by tag and clears them. On the local player, pressedChatBtn builds a colored name prefix plus a
 * fixed phrase and shifts the existing lines up one slot. It sends all six strings through
 * CmdChatMessage to the server, which forwards them via RpcReceiveChatMessage to every client to
 * overwrite its fields.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class ChatScript : NetworkBehaviour {

    private GameObject chatTextObject1, chatTextObject2, chatTextObject3, chatTextObject4, chatTextObject5, chatTextObject6;
    private Text chatTextField1, chatTextField2, chatTextField3, chatTextField4, chatTextField5, chatTextField6;

    [SyncVar]
    private string chatMessage1 = string.Empty;
    [SyncVar]
    private string chatMessage2 = string.Empty;
    [SyncVar]
    private string chatMessage3 = string.Empty;
    [SyncVar]
    private string chatMessage4 = string.Empty;
    [SyncVar]
    private string chatMessage5 = string.Empty;
    [SyncVar]
    private string chatMessage6 = string.Empty;

    // Use this for initialization
    void Start () {
        chatTextObject1 = GameObject.FindGameObjectWithTag("ChatField1");
        chatTextObject2 = GameObject.FindGameObjectWithTag("ChatField2");
        chatTextObject3 = GameObject.FindGameObjectWithTag("ChatField3");
        chatTextObject4 = GameObject.FindGameObjectWithTag("ChatField4");
        chatTextObject5 = GameObject.FindGameObjectWithTag("ChatField5");
        chatTextObject6 = GameObject.FindGameObjectWithTag("ChatField6");

        chatTextField1 = chatTextObject1.GetComponent<Text>();
        chatTextField2 = chatTextObject2.GetComponent<Text>();
        chatTextField3 = chatTextObject3.GetComponent<Text>();
        chatTextField4 = chatTextObject4.GetComponent<Text>();
        chatTextField5 = chatTextObject5.GetComponent<Text>();
        chatTextField6 = chatTextObject6.GetComponent<Text>();

        chatTextField1.text = string.Empty;
        chatTextField2.text = string.Empty;
        chatTextField3.text = string.Empty;
        chatTextField4.text = string.Empty;
        chatTextField5.text = string.Empty;
        chatTextField6.text = string.Empty;
    }
    
    public void pressedChatBtn(int chatId)
    {
        // Only the instance owned by this client may send, since Commands run from the local
        // player object.
        if (!isLocalPlayer)
        {
            return;
        }

        string playerName = string.Empty;

        // Blue and red players get light tints of their team color in a rich-text color tag; any
        // other color gets white.
        if (GetComponent<PlayerNetController>().getPlayerColor() == Color.blue)
        {
            playerName = "<color=#ACD2FFFF>" + GetComponent<PlayerNetController>().getPlayerName() + ": </color>";
        }
        else if (GetComponent<PlayerNetController>().getPlayerColor() == Color.red)
        {
            playerName = "<color=#FFB7B7FF>" + GetComponent<PlayerNetController>().getPlayerName() + ": </color>";
        }
        else
        {
            playerName = "<color=white>" + GetComponent<PlayerNetController>().getPlayerName() + ": </color>";
        }

        string chatMessage = string.Empty;
        // An id outside 1..10 matches no case, so only the name prefix is sent.
        switch (chatId)
        {
            case 1: chatMessage += "Nice Shot!"; break;
            case 2: chatMessage += "Nice Pass!"; break;
            case 3: chatMessage += "Great Save!"; break;
            case 4: chatMessage += "Wow"; break;
            case 5: chatMessage += "Thanks"; break;
            case 6: chatMessage += "Attack"; break;
            case 7: chatMessage += "Defend"; break;
            case 8: chatMessage += "No Problem"; break;
            case 9: chatMessage += "OMG"; break;
            case 10: chatMessage += "Sorry"; break;
        }

        // Each field takes the text of the one below it, so the oldest line in field 1 is dropped
        // and the new message goes into slot 6 at the bottom.
        chatMessage1 = chatTextField2.text;
        chatMessage2 = chatTextField3.text;
        chatMessage3 = chatTextField4.text;
        chatMessage4 = chatTextField5.text;
        chatMessage5 = chatTextField6.text;
        chatMessage6 = playerName + chatMessage;

        CmdChatMessage(chatMessage1, chatMessage2, chatMessage3, chatMessage4, chatMessage5, chatMessage6);
    }

    [Command]
    private void CmdChatMessage(string str1, string str2, string str3, string str4, string str5, string str6)
    {
        // The server passes the strings through without change, so every client, including the
        // sender, shows the same six lines.
        RpcReceiveChatMessage(str1, str2, str3, str4, str5, str6);
    }

    [ClientRpc]
    private void RpcReceiveChatMessage(string str1, string str2, string str3, string str4, string str5, string str6)
    {
        // Every field is overwritten, which keeps all clients' chat in step with the sender's
        // shifted view.
        chatTextField1.text = str1;
        chatTextField2.text = str2;
        chatTextField3.text = str3;
        chatTextField4.text = str4;
        chatTextField5.text = str5;
        chatTextField6.text = str6;
    }
}
