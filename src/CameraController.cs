/*
 * Places and aims the camera each frame from the player and ball objects, which Start finds by
 * tag. In ball-cam mode the camera sits behind the player, on the line from the ball through the
 * player, and moves further back as the player speeds up. It tilts up to follow the ball only once
 * the ball reaches the top edge of the screen. In the other mode it drifts toward a fixed world
 * point while looking at the ball. setCameraMode switches between the two modes.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    
    public float m_cameraDistance = 3f;
    public float m_cameraHeight = 3f;

    public bool isBallCam = true;
    private bool isCamRotationLock = true;

    private GameObject ballObject;
    private GameObject playerObject;
    private Rigidbody playerRb;

    private float m_cameraDistanceValue;
    private Vector3 v3Target;
    private Vector3 ballScreenPos;
    private Vector3 velocity = Vector3.zero;

    float lookPosY;
    float camHightCorrection;

    void Start ()
    {
        ballObject = GameObject.FindWithTag("Ball");
        playerObject = GameObject.FindWithTag("Player");
        playerRb = playerObject.GetComponent<Rigidbody>();
    }
	
	void Update ()
    {
        //Check if ball was destroyed and therefore lost reference for this object
        if (ballObject == null)
        {
            // While the ball is missing, the tag search runs again every frame, so a new object
            // tagged Ball is picked up.
            ballObject = GameObject.FindWithTag("Ball");
        }

        if (ballObject != null && playerObject != null)
        {
            if (isBallCam)
            {
                // CAMERA BEHIND SHOOTER MOVEMENT
                // Distrance correction, depending on player speed
                if (playerRb.velocity.magnitude > 0)
                {
                    // Mathf.Lerp clamps t to 0..1, so t = 100 returns the end value: the extra
                    // distance is speed / 30, e.g. 15 units/s gives 0.5.
                    m_cameraDistanceValue = Mathf.Lerp(0.0f, playerRb.velocity.magnitude / 30, 100.0f);
                }
                if (playerRb.velocity.magnitude < 0.2)
                {
                    // This check runs after the one above, so any speed from 0 up to 0.2 ends with
                    // an extra distance of 0.
                    m_cameraDistanceValue = Mathf.Lerp(playerRb.velocity.magnitude / 30, 0.0f, 100.0f);
                }

                //calc cam position
                v3Target = playerObject.transform.position - ballObject.transform.position;
                // Starts from a point m_cameraHeight above the player and pushes it away from the
                // ball along the normalized ball-to-player direction, by the base distance plus
                // the speed term.
                transform.position = new Vector3(playerObject.transform.position.x, playerObject.transform.position.y + m_cameraHeight, playerObject.transform.position.z) + v3Target.normalized * (m_cameraDistance + m_cameraDistanceValue);

                //stay on player height
                transform.position = new Vector3(transform.position.x, playerObject.transform.position.y + m_cameraHeight, transform.position.z);

                //calc ball position on screen
                ballScreenPos = Camera.main.WorldToScreenPoint(ballObject.transform.position);

                //lock rotation if camera has max height
                if (transform.eulerAngles.x < 1.0f)
                {
                   // Pitch under one degree means the camera is looking nearly level, so further
                   // tilt is locked.
                   isCamRotationLock = true;
                }
                // This check runs second, so a ball within 2 pixels of the top edge unlocks the
                // tilt even if the check above just locked it.
                if (ballScreenPos.y > Camera.main.pixelHeight - 2)
                {
                   isCamRotationLock = false;
                }

                //adapt lookAtPosY
                if (!isCamRotationLock)
                {
                    // lookPosY starts at 0 and eases toward the ball's height by a fraction
                    // Time.deltaTime * 10 of the gap each frame. It is not updated while locked,
                    // so the aim height holds its last value.
                    lookPosY = Mathf.Lerp(lookPosY, ballObject.transform.position.y, Time.deltaTime * 10);
                }

                //calc and adapt camera rotation
                Vector3 balObj = new Vector3(ballObject.transform.position.x, lookPosY, ballObject.transform.position.z);
                transform.LookAt(balObj);

                if (isCamRotationLock)
                {
                    // While locked, pitch is forced to 0 and only yaw and roll from LookAt are
                    // kept.
                    transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, transform.eulerAngles.z);
                }
            }
            else if (!isBallCam)
            {
                // --- Behind Ball Camera -->
                // looks at ball
                transform.LookAt(ballObject.transform.position);
                // move camera
                transform.position = Vector3.Lerp(transform.position, new Vector3(-300, 25, 0), 0.6f * Time.deltaTime);
               
            }     
        }
    }

    public void setCameraMode(bool isBallCamera)
    {
        // sets the variable isBallCam to value true or false from calling script
        isBallCam = isBallCamera;
    }

}
