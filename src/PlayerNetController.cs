using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The online car's player, as the lobby hook sets it on the server.
/// </summary>
public class PlayerNetController : NetworkBehaviour {
	[SyncVar] public string playerName;
	[SyncVar] public Color playerColor;

	public string getPlayerName () {
		return playerName;
	}

	public Color getPlayerColor () {
		return playerColor;
	}
}
