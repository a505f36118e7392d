/*
 * Drives a bot car each frame by setting inputs on its PlayerMovementScript; the exceptions are
 * the teleport when it is stuck and the goalkeeper, which is placed by hand. A bot mode (Kickoff,
 * Attack, Defend, Goalkeeper) picks the behaviour for each frame. For non-keepers, botModeHandler
 * picks the mode again from the bot's and the ball's z positions before each dispatch. Steering
 * always uses the same dot-product test, which turns left or right until the car faces its target.
 * Targets are found by tag once in Start. SP_GameController restarts a round through
 * setBotModeKickOff, and the endKickOff coroutine then hands over to Attack or Goalkeeper.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class SP_AIScript : MonoBehaviour
{
    /// <summary>
    /// Keepers skip botModeHandler and the jump logic in Update, so their mode changes only through
    /// kickoff and endKickOff.
    /// </summary>
    public bool isGoalKeeper;
    /// <summary>
    /// Wingmen take the other point of each defensive pair, jump on the opposite z side and never
    /// use the ground kick, so two bots split the field.
    /// </summary>
    public bool isWingman;
    private bool canKick = true;
    private GameObject ballTarget;
    private GameObject goalTarget;
    private GameObject defend1Target;
    private GameObject defend2Target;
    private GameObject defend3Target;
    private GameObject defend4Target;
    private GameObject keeperTarget;
    private GameObject keeperP1;
    private PlayerMovementScript playerMoveScript;
    private GameObject ballObject;
    private GameObject target;
    private GameObject fallbackPosition;
    private float smoothMoveKeeper;
    /// <summary>
    /// Height of the keeper during a jump, written straight into transform y; it rises, then falls
    /// until it drops below zero.
    /// </summary>
    private float keeperJumpValue;
    private bool keeperJumps;
    private bool keeperIsFalling;
    [SerializeField]
    private botMode myBotMode;
    [SerializeField]
    private keeperMode myKeeperMode;
    private Vector3 lastPosition;
    /// <summary>
    /// True while an attacking bot holds still under a high ball, so the stuck timer does not count
    /// that pause.
    /// </summary>
    private bool isWaiting;
    /// <summary>
    /// Seconds spent moving less than 0.1 units per frame in Attack or Defend; above 5 the bot is
    /// teleported.
    /// </summary>
    private float stuckCount;

    private enum botMode
    {
        Kickoff,
        Attack,
        Defend,
        Goalkeeper,
    }

    private enum keeperMode
    {
        DriveP1,
        Keeper,
    }

    /// <summary>
    /// FindWithTag returns null when no object carries the tag, and later frames dereference these
    /// targets, so each tagged object must exist when the bot starts.
    /// </summary>
    void Start()
    {
        myBotMode = botMode.Kickoff;
        myKeeperMode = keeperMode.DriveP1;
        ballTarget = GameObject.FindWithTag("AIBall");
        goalTarget = GameObject.FindWithTag("AIGoal");
        defend1Target = GameObject.FindWithTag("AI1");
        defend2Target = GameObject.FindWithTag("AI2");
        defend3Target = GameObject.FindWithTag("AI3");
        defend4Target = GameObject.FindWithTag("AI4");
        keeperTarget = GameObject.FindWithTag("AIKeeper");
        keeperP1 = GameObject.FindWithTag("KeeperP1");
        playerMoveScript = GetComponent<PlayerMovementScript>();

        ballObject = GameObject.FindWithTag("Ball");
        smoothMoveKeeper = -300f;
    }

    void Update()
    {
        Debug.Log("BotStatus: " + myBotMode);

        // Field players pick their mode again from positions every frame, while keepers keep the
        // mode that endKickOff set.
        if (isGoalKeeper == false)
        {
            botModeHandler();

            // A jump needs the ball within 15 units and above y 5, with the car near the ground (y
            // below 3). The wingman jumps only at z below 85 and the other bot only above 85.
            // Example: ball at y 8 and 10 units away, with the main bot at z 90 and y 1, so it
            // jumps.
            if (Vector3.Distance(transform.position, ballObject.transform.position) < 15 && ballObject.transform.position.y > 5)
            {
                if (isWingman == false)
                {
                    if (transform.position.y < 3)
                    {
                        if (transform.position.z > 85)
                        {
                            playerMoveScript.setJumpInput(true);
                        }
                    }
                }
                else
                {
                    if (transform.position.y < 3)
                    {
                        if (transform.position.z < 85)
                        {
                            playerMoveScript.setJumpInput(true);
                        }
                    }
                }
            }
            else
            {
                // Jump is released when the ball is far or low; when the ball is near and high but
                // the z side does not match, the previous jump input is left as it was.
                playerMoveScript.setJumpInput(false);
            }
        }
        // Runs after botModeHandler, so a mode chosen there takes effect in this same frame.
        switch (myBotMode)
        {
            case botMode.Kickoff:
                botKickOff();
                break;

            case botMode.Attack:
                botAttack();
                break;

            case botMode.Defend:
                botDefend();
                break;

            case botMode.Goalkeeper:
                botGoalKeeper();
                break;
        }

        // Only the driving modes count toward being stuck; Kickoff and Goalkeeper reset the
        // counter, since the car is held still or placed there.
        if (myBotMode == botMode.Attack || myBotMode == botMode.Defend)
        {
            //checks every frame for stuck on walls or other obstacles
            if (Vector3.Distance(lastPosition, transform.position) < .1f && isWaiting == false)
            {
                // Adds real time, so the 5 second limit does not depend on frame rate.
                stuckCount += Time.deltaTime;
            }
            else
            {
                stuckCount = 0;
            }
        }
        else
        {
            stuckCount = 0;
        }

        // Stored after the check, so the next frame compares against this frame's position.
        lastPosition = transform.position;

        // Example: after more than 5 s of moving under 0.1 units per frame, the car moves 4 units
        // back on both x and z and is set upright.
        if (stuckCount > 5)
        {
            transform.position = new Vector3(transform.position.x - 4, transform.position.y, transform.position.z - 4);
            transform.rotation = Quaternion.identity;
            stuckCount = 0;
        }
    }

    /// <summary>
    /// Runs every frame in Kickoff. The car is kinematic during the countdown, so these inputs only
    /// take effect once kickoffWait in SP_GameController releases it.
    /// </summary>
    private void botKickOff()
    {
        stuckCount = 0;
        if (isGoalKeeper == false)
        {
            playerMoveScript.setDriveForward(false);
            playerMoveScript.setBoostInput(true);
            // Field players start the kickoff on full boost, and endKickOff turns the boost input
            // off again.
            playerMoveScript.setBoostValue(100);
        }
        else
        {
            playerMoveScript.setDriveForward(true);
        }

        playerMoveScript.setDriveForward(true);

        // endKickOff is started only once the body is non-kinematic, so its 2.5 s wait counts from
        // the release and not from the reset.
        if (GetComponent<Rigidbody>().isKinematic == false)
        {
            StartCoroutine(endKickOff());
        }

    }

    /// <summary>
    /// Attack steers straight at the AIBall target and drives while that target is low enough to
    /// reach.
    /// </summary>
    private void botAttack()
    {
        if (isWingman == false)
        {
            // The ground kick fires only for the non-wingman, with the ball within 5 units and
            // ball z under 1.
            if (Vector3.Distance(ballObject.transform.position, transform.position) < 5 && ballObject.transform.position.z < 1f)
            {
                playerMoveScript.setGroundKickInput(true);
            }
            else
            {
                playerMoveScript.setGroundKickInput(false);
            }
        }

        // If the target is more than 4 units above the car, the bot stops and marks itself
        // waiting, which keeps the stuck timer at zero until the ball comes down.
        if ((ballTarget.transform.position.y) < (transform.position.y + 4))
        {
            playerMoveScript.setDriveForward(true);
            isWaiting = false;
        }
        else
        {
            playerMoveScript.setDriveForward(false);
            isWaiting = true;
        }

        ballDirectHit();
    }

    //botmode defend sets the defending ai drivetarget
    private void botDefend()
    {
        // Steers toward one of four defensive points. The point depends on the ball's z band
        // (below 0, 0 to 90, above 90) and on which side of x -300 the car is; the wingman always
        // takes the other point of the pair.
        playerMoveScript.setDriveForward(true);

        // A ball at z exactly 0 or 90 matches no branch, so that frame the bot keeps its last
        // steering input.
        if (ballObject.transform.position.z < 0)
        {
            if (transform.position.x > -300)
            {
                if (isWingman == false)
                {
                    ballInDirectHit(defend4Target);
                }
                else
                {
                    ballInDirectHit(defend3Target);
                }
            }
            else
            {
                if (isWingman == false)
                {
                    ballInDirectHit(defend3Target);
                }
                else
                {
                    ballInDirectHit(defend4Target);
                }
            }
        }
        else
        if (ballObject.transform.position.z < 90 && ballObject.transform.position.z > 0)
        {
            if (transform.position.x > -300)
            {
                if (isWingman == false)
                {
                    ballInDirectHit(defend2Target);
                   
                }
                else
                {
                    ballInDirectHit(defend1Target);
                }
            }
            else
            {
                if (isWingman == false)
                {
                    ballInDirectHit(defend1Target);
                }
                else
                {
                    ballInDirectHit(defend2Target);
                }
            }
        }
        else
        if (ballObject.transform.position.z > 90)
        {
            if (transform.position.x > -300)
            {
                if (isWingman == false)
                {
                    ballInDirectHit(defend2Target);
                }
                else
                {
                    ballInDirectHit(defend1Target);
                }

                // The ternary picks the same point that was chosen just above for this bot.
                if (Vector3.Distance(transform.position, (isWingman ? defend1Target : defend2Target).transform.position) < 7)
                {
                    myBotMode = botMode.Attack;
                }
            }
            else
            {
                if (isWingman == false)
                {
                    ballInDirectHit(defend1Target);
                }
                else
                {
                    ballInDirectHit(defend2Target);
                }

                if (Vector3.Distance(transform.position, (isWingman ? defend2Target : defend1Target).transform.position) < 7)
                {
                    myBotMode = botMode.Attack;
                }
            }
        }
    }

    /// <summary>
    /// In DriveP1 the keeper drives to its post; once there it snaps onto keeperTarget and turns
    /// kinematic, and from then on Keeper mode moves it by setting the transform.
    /// </summary>
    private void botGoalKeeper()
    {
        switch (myKeeperMode)
        {
            case keeperMode.DriveP1:
                ballInDirectHit(keeperTarget);

                // Within 6 units the drive ends: the car takes keeperTarget's exact pose, and
                // physics no longer moves it.
                if (Vector3.Distance(transform.position, keeperTarget.transform.position) < 6)
                {
                    smoothMoveKeeper = -300;
                    playerMoveScript.setDriveForward(false);
                    transform.position = keeperTarget.transform.position;
                    transform.rotation = keeperTarget.transform.rotation;
                    GetComponent<Rigidbody>().isKinematic = true;
                    myKeeperMode = keeperMode.Keeper;
                    keeperJumps = false;
                    keeperIsFalling = false;
                }
                break;

            case keeperMode.Keeper:
                if (keeperJumps == false)
                {
                    // The keeper follows the ball's x only while the ball is between x -320 and
                    // -280, held at y 0 and z 112; outside that range it keeps its last x.
                    if ((ballObject.transform.position.x < -280) && (ballObject.transform.position.x > -320))
                    {
                        transform.position = new Vector3(ballObject.transform.position.x, 0f, 112f);
                    }

                    // A jump starts when the ball is within 12 units, above y 4 and at z below
                    // 113, which is in front of the keeper's z of 112.
                    if (Vector3.Distance(ballObject.transform.position, transform.position) < 12)
                    {
                        if (ballObject.transform.position.y > 4)
                        {
                            if (ballObject.transform.position.z < 113)
                            {
                                keeperJumps = true;
                                keeperIsFalling = false;
                                keeperJumpValue = 0;
                            }
                        }
                    }
                }
                // Checked after the trigger, so a jump started this frame already rises in this
                // frame.
                if (keeperJumps == true)
                {
                    keeperIsJumping();
                }
                break;
        }
    }

    /// <summary>
    /// Rises at 28 units per second until the height passes 11, then falls at 10 per second; the
    /// jump ends once the height drops below zero. Example: about 11.2 units reached after roughly
    /// 0.4 s, then about 1.1 s back down.
    /// </summary>
    private void keeperIsJumping()
    {
        if (keeperJumpValue > 11f)
        {
            keeperIsFalling = true;
        }

        if (keeperIsFalling == false)
        {
            keeperJumpValue += Time.deltaTime * 28;
        }
        else
        {
            keeperJumpValue -= Time.deltaTime * 10;

            if(keeperJumpValue < 0)
            {
                keeperJumps = false;
            }
        }

        // Uses the same x window as Keeper mode; z stays at 112 and y comes from the jump height.
        if ((ballObject.transform.position.x < -280) && (ballObject.transform.position.x > -320))
        {
            transform.position = new Vector3(ballObject.transform.position.x, keeperJumpValue, 112);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, keeperJumpValue, 112);
        }
    }

    /// <summary>
    /// After 2.5 s, field players drop boost and switch to Attack, while keepers clear their jump
    /// state and start DriveP1 to drive back to the post.
    /// </summary>
    IEnumerator endKickOff()
    {
        yield return new WaitForSeconds(2.5f);

        if (isGoalKeeper == false)
        {
            playerMoveScript.setBoostInput(false);
            playerMoveScript.setDriveForward(true);
            myBotMode = botMode.Attack;
        }
        else
        {
            myBotMode = botMode.Goalkeeper;
            myKeeperMode = keeperMode.DriveP1;
            keeperIsFalling = false;
            keeperJumps = false;
            keeperJumpValue = 0;
        }
    }



    //Checks if ai should defend, attack or keep
    private void botModeHandler()
    {
        // A bot more than 40 units beyond the ball on z attacks. Otherwise, below z 90 it defends
        // once it is more than 2 behind the ball, and beyond z 90 it attacks; any other case keeps
        // the mode, Kickoff included. Example: bot at z 50 with the ball at 60 gives Defend; with
        // the ball at 5 it gives Attack.
        if (transform.position.z > ballObject.transform.position.z + 40)
        {
            myBotMode = botMode.Attack;
        }
        else
        if (transform.position.z < 90)
        {
            if (transform.position.z < ballObject.transform.position.z - 2)
            {
                myBotMode = botMode.Defend;
            }
        }
        else
        if (transform.position.z > 90)
        {
            myBotMode = botMode.Attack;
        }
    }

    //rotates the ai to drive the shortest way towards the drive target on the y axis. VERY HACKY!!!
    private void ballDirectHit()
    {
        // The dot of the unit direction with forward is the cosine of the heading error. Below
        // 0.95 (about 18 degrees off) the bot steers fully to the side given by the sign of the
        // target's local x.
        Vector3 trueDir = (ballTarget.transform.position - transform.position).normalized;
        float dot = Vector3.Dot(trueDir, transform.forward);

        Vector3 relativePosition = transform.InverseTransformPoint(ballTarget.transform.position);
        int rotationDirection = 0;
        if (relativePosition.x < 0.0)
        {
           rotationDirection = -1;  
        }
        else
        {
            rotationDirection = 1;
        }

        if (dot < 0.95)
        {
            playerMoveScript.setHorizontalInput(rotationDirection);
        }
        else
        {
            playerMoveScript.setHorizontalInput(0);
        }
    }

    //rotates the ai to drive the shortest way towards the drive target on the y axis. VERY HACKY!!!
    private void ballInDirectHit(GameObject drivePoint)
    {
        // Same steering rule as ballDirectHit, for any drive point; it only turns, and the caller
        // sets forward driving.
        Vector3 trueDir = (drivePoint.transform.position - transform.position).normalized;
        float dot = Vector3.Dot(trueDir, transform.forward);

        Vector3 relativePosition = transform.InverseTransformPoint(drivePoint.transform.position);
        int rotationDirection = 0;
        if (relativePosition.x < 0.0)
        {
            rotationDirection = -1;
        }
        else
        {
            rotationDirection = 1;
        }

        if (dot < 0.95)
        {
            playerMoveScript.setHorizontalInput(rotationDirection);
        }
        else
        {
            playerMoveScript.setHorizontalInput(0);
        }
    }

    /// <summary>
    /// SP_GameController calls this on every kickoff reset; Update then runs botKickOff until
    /// endKickOff changes the mode.
    /// </summary>
    public void setBotModeKickOff()
    {
        myBotMode = botMode.Kickoff;
    }

}
