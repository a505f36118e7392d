// Stand-in for the network lobby sample (Prototype.NetworkLobby): the hook that the lobby calls for each
// player when the game scene is loaded on the server, and the lobby player with its chosen name and colour.
using UnityEngine;
using UnityEngine.Networking;

namespace Prototype.NetworkLobby
{
    public class LobbyHook : MonoBehaviour
    {
        public virtual void OnLobbyServerSceneLoadedForPlayer(NetworkManager manager, GameObject lobbyPlayer, GameObject gamePlayer)
        {
        }
    }

    public class LobbyPlayer : NetworkBehaviour
    {
        public string playerName = string.Empty;
        public Color playerColor;
    }
}
