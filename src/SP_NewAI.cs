/*
 * Simple bot: each frame it drives forward while the ball target is below height 5 and turns
 * smoothly toward it in the horizontal plane.
 */
using UnityEngine;

public class SP_NewAI : MonoBehaviour
{
    public GameObject ballTarget;
    public GameObject goalTarget;
    public GameObject boost1Target; // left
    public GameObject boost2Target; // right
    private PlayerMovementScript playerMoveScript;
    private GameObject ballObject;
    private GameObject target;
    private GameObject fallbackPosition;


    void Start()
    {
        playerMoveScript = GetComponent<PlayerMovementScript>();
        ballObject = GameObject.FindWithTag("Ball");
    }

    void Update()
    {
        if (ballTarget.transform.position.y < 5)
        {
            playerMoveScript.setDriveForward(true);
        }
        else
        {
            playerMoveScript.setDriveForward(false);
        }

        turnToBall();
    }
    

    private void turnToBall()
    {
        var dir = ballTarget.transform.position - transform.position;
        // Zeroing y keeps the rotation level, so the car only turns about its vertical axis.
        dir.y = 0;
        var targetRotation = Quaternion.LookRotation(dir);
        // A factor of deltaTime times 1.5 closes about 2.5% of the remaining angle per frame at 60
        // fps, easing in rather than turning at a fixed speed.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 1.5f);
    }
}
