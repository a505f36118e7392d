// Stand-in for UnityEngine.Networking on a host, the one peer that is server and client at once: a
// [Command] or [ClientRpc] method runs as a plain call in this process, and a SyncVar is a plain field.
using System;

namespace UnityEngine.Networking
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientRpcAttribute : Attribute
    {
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isServer { get; private set; }
        public bool isClient { get; private set; }
        public bool isLocalPlayer { get; private set; }

        public virtual void OnStartServer()
        {
        }

        internal void startOnHost()
        {
            isServer = true;
            isClient = true;
            OnStartServer();
        }

        internal void setLocalPlayer()
        {
            isLocalPlayer = true;
        }
    }

    public class NetworkManager : MonoBehaviour
    {
    }

    public static class NetworkServer
    {
        /// <summary>
        /// Starts the scripts of a new object on the host.
        /// </summary>
        public static void Spawn(GameObject obj)
        {
            foreach (Component c in obj.m_components.ToArray())
            {
                (c as NetworkBehaviour)?.startOnHost();
            }
        }

        /// <summary>
        /// Starts every network script of the scene on the host.
        /// </summary>
        public static void SpawnObjects()
        {
            foreach (GameObject o in Engine.objects.ToArray())
            {
                Spawn(o);
            }
        }

        /// <summary>
        /// Makes the object the player of the host's own connection.
        /// </summary>
        public static void SetLocalPlayer(GameObject player)
        {
            foreach (Component c in player.m_components)
            {
                (c as NetworkBehaviour)?.setLocalPlayer();
            }
        }
    }
}
