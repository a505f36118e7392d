using UnityEngine;
using UnityEngine.Networking;

public class BallScript : NetworkBehaviour
{

    public AudioClip bounceSound;

    private Rigidbody m_rb;    

	void Start () {
        m_rb = GetComponent<Rigidbody>();
	}

    // When the ball collides with the ground the server sends its current position to all clients.
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "GroundRed" || other.gameObject.tag == "GroundBlue")
        {
            // Only the server manages the ball!
            if(isServer)
            {
                RpcBallPositionUpdate(transform.position);
            }
        }
    }

    /// <summary>
    /// Runs on every client and snaps that client's ball to the position the server sent at each
    /// ground hit.
    /// </summary>
    [ClientRpc]
    public void RpcBallPositionUpdate(Vector3 ballPos)
    {
        transform.position = ballPos;
    }

}
