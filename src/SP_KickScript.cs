/*
 * Applies a player's hit to the ball in the physics step. setNormalHit raises a flag; the next
 * FixedUpdate records the player's name as the last contact and, if the player is kicking, sets
 * the ball's velocity. The flag is then cleared, so each hit acts once.
 */
using UnityEngine;
using UnityEngine.Networking;

public class SP_KickScript : MonoBehaviour
{
    private GameObject m_ballObject;
    private GameObject gameControllerObject;
    private PlayerMovementScript movementScript;
    private Rigidbody m_rb;
    private Rigidbody m_rbBall;
    private float m_hitTime;
    private float m_measuredSpeed;
    private float m_ballMeasuredSpeed;
    private bool m_isNormalHit;
    private bool m_isKickHit;
    private bool m_isOtherPlayerHit;
    private float m_KickForce = 10;

    void Start()
    {
        m_ballObject = GameObject.FindWithTag("Ball");
        m_rbBall = m_ballObject.GetComponent<Rigidbody>();
        m_rb = GetComponentInParent<Rigidbody>();
        movementScript = GetComponent<PlayerMovementScript>();
        gameControllerObject = GameObject.FindWithTag("GameController");
    }

    void FixedUpdate()
    {
        if (m_isNormalHit)
        {
            gameControllerObject.GetComponent<SP_GameController>().setLastBallContact(movementScript.getPlayerName());
            if (movementScript.getKicking() == true)
            {
                Vector3 dir = m_ballObject.transform.position - transform.position;
                dir.Normalize();
                // Lowering y by 0.35 after normalizing tilts the shot downward, and the vector is
                // not normalized again. Example: (0, 0, 1) becomes (0, -0.35, 1), a speed of about
                // 68.9.
                dir = new Vector3(dir.x, dir.y - 0.35f, dir.z);
                m_rbBall.velocity = dir * 65;
            }

            m_isNormalHit = false;
        }

    }



    public void setNormalHit(bool isNormalHit)
    {
        m_isNormalHit = isNormalHit;
    }
}
