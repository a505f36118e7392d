/*
 * When the lobby server loads the game scene for a player, copies the lobby name and colour onto
 * its PlayerNetController; GameController uses that colour for team spawns and score sides.
 */
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class NetworkLobbyHook : Prototype.NetworkLobby.LobbyHook 
{

	public NetworkLobbyHook ()
	{
	}

	public override void OnLobbyServerSceneLoadedForPlayer (UnityEngine.Networking.NetworkManager manager, GameObject lobbyPlayer, GameObject gamePlayer)
	{
		LobbyPlayer lobby = lobbyPlayer.GetComponent<LobbyPlayer>();
		PlayerNetController play = gamePlayer.GetComponent<PlayerNetController> ();

		play.playerName = lobby.playerName;
		play.playerColor = lobby.playerColor;
	}




}
