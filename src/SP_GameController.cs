/*
 * Runs a single-player match as a state machine stepped from Update. KickoffMode resets the ball,
 * player and bots to rotating spawn points and starts a 4 s countdown, and PlayMode counts the
 * clock down from 300 s. GoalMode shows the scorer and waits 4 s before the next kickoff, while
 * EndMode freezes everything and stores experience points. SP_GoalScript enters GoalMode through
 * setGoalScore, and SP_KickScript supplies the scorer's name through setLastBallContact. The
 * BotCount preference decides how many extra bots are spawned and which bot references the other
 * steps touch.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SP_GameController : MonoBehaviour
{
    public GameObject timeLeftTextObject;
    public GameObject countDownTextObject;
    public GameObject goalCountLeftObject;
    public GameObject goalCountRightObject;
    public Text xpPointText;
    public Text scoredTextField;
    public GameObject countDownObject;
    public GameObject rematchDialog;

    public GameObject spawnPointBall;
    GameObject player;
    GameObject bot;
    GameObject bot2;
    GameObject bot3;
    public GameObject spawnBlue1;
    public GameObject spawnBlue2;
    public GameObject spawnBlue3;
    public GameObject spawnRed1;
    public GameObject spawnRed2;
    public GameObject spawnRed3;
    public GameObject bot2Perfab;
    public GameObject bot3Perfab;

    GameObject ball;
    GameObject ballProjector;
    GameObject camera;

    /// <summary>
    /// Cycles 1, 2, 3, 1, so each kickoff uses the next spawn set.
    /// </summary>
    private int spawnPositionValue = 1;
    /// <summary>
    /// True means the next KickoffMode frame must reset positions; the reset clears it, and
    /// setGoalScore and startNewMatch set it again.
    /// </summary>
    private bool isNotReseted = true;
    /// <summary>
    /// Name shown in the goal message; empty until the first ball contact.
    /// </summary>
    private string lastBallContact = string.Empty;

    private GameMode myGameMode;
    private enum GameMode
    {
        PlayMode,
        GoalMode,
        KickoffMode,
        EndMode
    }

    /// <summary>
    /// When false, Update does nothing; endMode clears it on its first frame, so the end logic runs
    /// once.
    /// </summary>
    private bool m_matchIsActiv;
    private float m_matchTimeLeft; // timer in seconds
    private int blueGoalScore;
    private int redGoalScore;
    private Text textTimeLeft;
    private Text textCountDown;
    private Text textGoalCountLeft;
    private Text textGoalCountRight;
    /// <summary>
    /// Points earned this match from goals and the result, added to the stored xp total at the end.
    /// </summary>
    private int xpPoints;
    /// <summary>
    /// Number of red bots, from 1 to 3; any other stored value spawns no extra bot and skips all
    /// bot2 and bot3 handling.
    /// </summary>
    private int botCount = 1;

    void Awake()
    {
        Application.targetFrameRate = 300;

    }

    void Start()
    {
        botCount = PlayerPrefs.GetInt("BotCount", 1);

        // Only the extra bots are spawned here. The lookups below find them by the Bot2 and Bot3
        // tags, which works because Instantiate has already placed them in the scene.
        switch (botCount) 
        {
            case (2):
                Instantiate(bot2Perfab, spawnRed2.transform.position, spawnRed2.transform.rotation);
                break;
            case (3):
                Instantiate(bot2Perfab, spawnRed2.transform.position, spawnRed2.transform.rotation);
                Instantiate(bot3Perfab, spawnRed3.transform.position, spawnRed3.transform.rotation);
                break;
        }


        m_matchIsActiv = true;
        myGameMode = GameMode.KickoffMode;
        // Match length in seconds: 300 is five minutes, which matches the 05:00 label in
        // startNewMatch.
        m_matchTimeLeft = 300;
        blueGoalScore = 0;
        redGoalScore = 0;

        player = GameObject.FindWithTag("Player");
        bot = GameObject.FindWithTag("Bot");
        bot2 = GameObject.FindWithTag("Bot2");
        bot3 = GameObject.FindWithTag("Bot3");

        ball = GameObject.FindWithTag("Ball");
        ballProjector = GameObject.FindWithTag("BallProjector");
        camera = GameObject.FindWithTag("MainCamera");
        textTimeLeft = timeLeftTextObject.GetComponent<Text>();
        textCountDown = countDownTextObject.GetComponent<Text>();
        textGoalCountLeft = goalCountLeftObject.GetComponent<Text>();
        textGoalCountRight = goalCountRightObject.GetComponent<Text>();
    }

    void Update()
    {
        if (m_matchIsActiv)
        {
            switch (myGameMode)
            {
                case GameMode.PlayMode:
                    playMode();
                    break;
                case GameMode.GoalMode:
                    goalMode();
                    break;
                case GameMode.KickoffMode:
                    kickoffMode();
                    break;
                case GameMode.EndMode:
                    endMode();
                    break;
            }
        }
        else
        {
            // do nothing -> game is not started
        }
    }

    private void startMode()
    {
        m_matchIsActiv = true;
    }


    private void playMode()
    {
        m_matchTimeLeft -= Time.deltaTime;

        // calculate and update text field -> NOT OPTIMAL!!! fps issues
        string minutes = Mathf.Floor(m_matchTimeLeft / 60).ToString("00");
        // Example: 125.7 s left gives Floor(2.095) = 2 and Floor(5.7) = 5, shown as 02:05.
        string seconds = Mathf.Floor(m_matchTimeLeft % 60).ToString("00");

        textTimeLeft.text = minutes + ":" + seconds;

        // The last frame can push the clock below zero, so the label is forced to 00:00 before
        // ending.
        if (m_matchTimeLeft <= 0f)
        {
            textTimeLeft.text = "00:00";
            myGameMode = GameMode.EndMode;
        }
    }

    /// <summary>
    /// Runs every frame in KickoffMode. The animator flag is set each time, but isNotReseted makes
    /// the reset block run once per kickoff.
    /// </summary>
    private void kickoffMode()
    {
        countDownObject.GetComponent<Animator>().SetBool("isCountDown", true);

        if (isNotReseted)
        {
            // Each kickoff gives the player 35 boost.
            player.GetComponent<PlayerMovementScript>().setBoostValue(35);
            // Velocities are cleared so the ball starts the kickoff at rest on its spawn point.
            ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
            ball.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            // The goal trigger hid the ball and its projector, so they are shown again here.
            if (ball.activeSelf == false)
            {
                ball.SetActive(true);
            }

            if (ballProjector.activeSelf == false)
            {
                ballProjector.SetActive(true);
            }

            ball.transform.position = spawnPointBall.transform.position;
            ball.transform.rotation = spawnPointBall.transform.rotation;

            //set boten to kickoff
            bot.GetComponent<SP_AIScript>().setBotModeKickOff();


            switch (botCount)
            {
                case (2):
                    bot2.GetComponent<SP_AIScript>().setBotModeKickOff();
                    break;
                case (3):
                    bot2.GetComponent<SP_AIScript>().setBotModeKickOff();
                    bot3.GetComponent<SP_AIScript>().setBotModeKickOff();
                    break;
            }

                // Each case places the player and the red bots, rotating the red spawns among the
                // bots, then moves to the next case. Example: case 2 puts bot on Red2, bot2 on
                // Red3 and bot3 on Red1.
                switch (spawnPositionValue)
            {
                case 1:
                 
                    player.transform.position = spawnBlue1.transform.position;
                    player.transform.rotation = spawnBlue1.transform.rotation;
                    
                
                    bot.transform.position = spawnRed1.transform.position;
                    bot.transform.rotation = spawnRed1.transform.rotation;

                    switch (botCount)
                    {
                        case (2):
                            bot2.transform.position = spawnRed2.transform.position;
                            bot2.transform.rotation = spawnRed2.transform.rotation;
                            break;
                        case (3):
                            bot2.transform.position = spawnRed2.transform.position;
                            bot2.transform.rotation = spawnRed2.transform.rotation;

                            bot3.transform.position = spawnRed3.transform.position;
                            bot3.transform.rotation = spawnRed3.transform.rotation;
                            break;
                    }

                    spawnPositionValue = 2;

                    break;
                case 2:
                
                    player.transform.position = spawnBlue2.transform.position;
                    player.transform.rotation = spawnBlue2.transform.rotation;
                
                    bot.transform.position = spawnRed2.transform.position;
                    bot.transform.rotation = spawnRed2.transform.rotation;

                    switch (botCount)
                    {
                        case (2):
                            bot2.transform.position = spawnRed3.transform.position;
                            bot2.transform.rotation = spawnRed3.transform.rotation;
                            break;
                        case (3):
                            bot2.transform.position = spawnRed3.transform.position;
                            bot2.transform.rotation = spawnRed3.transform.rotation;

                            bot3.transform.position = spawnRed1.transform.position;
                            bot3.transform.rotation = spawnRed1.transform.rotation;
                            break;
                    }

                    spawnPositionValue = 3;

                    break;
                case 3:
                   
                    player.transform.position = spawnBlue3.transform.position;
                    player.transform.rotation = spawnBlue3.transform.rotation;
                   
                    bot.transform.position = spawnRed3.transform.position;
                    bot.transform.rotation = spawnRed3.transform.rotation;

                    switch (botCount)
                    {
                        case (2):
                            bot2.transform.position = spawnRed1.transform.position;
                            bot2.transform.rotation = spawnRed1.transform.rotation;
                            break;
                        case (3):
                            bot2.transform.position = spawnRed1.transform.position;
                            bot2.transform.rotation = spawnRed1.transform.rotation;

                            bot3.transform.position = spawnRed2.transform.position;
                            bot3.transform.rotation = spawnRed2.transform.rotation;
                            break;
                    }

                    spawnPositionValue = 1;

                    break;
            }

            // Camera mode true for play; goalMode switches it to false.
            camera.GetComponent<CameraController>().setCameraMode(true);
            isNotReseted = false;
            // Started once per kickoff; it ends the kickoff after 4 seconds.
            StartCoroutine(kickoffWait());
        }
    }


    /// <summary>
    /// Runs every frame in GoalMode: it writes the scorer message and starts goalWait, which
    /// returns to KickoffMode after 4 s.
    /// </summary>
    private void goalMode()
    {
        // Unity rich text: a smaller grey caption with the scorer's name below it in larger white.
        scoredTextField.text = "<color=#DFDFDFFF><size=45>Scored by</size></color>\n<color=white><size=70>" + lastBallContact + "</size></color>";
        camera.GetComponent<CameraController>().setCameraMode(false);
        StartCoroutine(goalWait());
    }

    private void endMode()
    {
        player.GetComponent<Rigidbody>().isKinematic = true;
        bot.GetComponent<Rigidbody>().isKinematic = true;
        switch (botCount)
        {
            case (2):
                bot2.GetComponent<Rigidbody>().isKinematic = true;
                break;
            case (3):
                bot2.GetComponent<Rigidbody>().isKinematic = true;
                bot3.GetComponent<Rigidbody>().isKinematic = true;
                break;
        }

        ball.SetActive(false);
        ballProjector.SetActive(false);
        player.SetActive(false);
        rematchDialog.SetActive(true);

        // m_matchIsActiv is cleared at the end of this call and Update then stops, so xp is stored
        // only once.
        if (m_matchIsActiv)
        {
            int xp = PlayerPrefs.GetInt("xp", 0);

            // A win adds 500 on top of the goal points, a draw adds 100, and a loss keeps only the
            // goal points. Example: a 2:1 win with 2 bots gives 250 + 250 + 500 = 1000 xp.
            if (blueGoalScore > redGoalScore)
            {
                xpPoints += 500;
                xp += xpPoints;
                scoredTextField.text = "<color=white>WINNER!\nXP " + xpPoints +"    OVERALL: "+ xp+"</color>";
            }
            else
                if (blueGoalScore == redGoalScore)
            {
                xpPoints += 100;
                xp += xpPoints;
                scoredTextField.text = "<color=white>DRAW\nXP " + xpPoints +"    OVERALL: " + xp + "</color>";
            }
            else
            {
                xp += xpPoints;
            }

            // Saved under the xp key in PlayerPrefs, so the total persists across sessions.
            PlayerPrefs.SetInt("xp", xp);
        }

        m_matchIsActiv = false;
    }


    /// <summary>
    /// After the 4 s countdown, it hands the cars back to physics, stops the countdown animation
    /// and enters PlayMode; the bots' endKickOff timers start from this release.
    /// </summary>
    IEnumerator kickoffWait()
    {
        yield return new WaitForSeconds(4);
        player.GetComponent<Rigidbody>().isKinematic = false;
        bot.GetComponent<Rigidbody>().isKinematic = false;
        switch (botCount)
        {
            case (2):
                bot2.GetComponent<Rigidbody>().isKinematic = false;
                break;
            case (3):
                bot2.GetComponent<Rigidbody>().isKinematic = false;
                bot3.GetComponent<Rigidbody>().isKinematic = false;
                break;
        }
        countDownObject.GetComponent<Animator>().SetBool("isCountDown", false);
        myGameMode = GameMode.PlayMode;
    }

    /// <summary>
    /// After 4 s it clears the message and returns to KickoffMode; isNotReseted, set by
    /// setGoalScore, makes that kickoff reset positions.
    /// </summary>
    IEnumerator goalWait()
    {
        yield return new WaitForSeconds(4);
        scoredTextField.text = string.Empty;
        myGameMode = GameMode.KickoffMode;
    }

    /// <summary>
    /// isBlueGoal names the goal the ball entered, so a ball in the blue goal scores for red. Only
    /// blue goals earn xp, and more bots earn more: 100, 250 or 500 per goal.
    /// </summary>
    public void setGoalScore(bool isBlueGoal)
    {
        myGameMode = GameMode.GoalMode;

        if (isBlueGoal)
        {
            redGoalScore += 1;
        }
        else
        {
            blueGoalScore += 1;
            switch (botCount)
            {
                case (1):
                    xpPoints += 100;
                    break;
                case (2):
                    xpPoints += 250;
                    break;
                case (3):
                    xpPoints += 500;
                    break;
            }
            
            xpPointText.text = "XP " + xpPoints;
        }

        textGoalCountLeft.text = string.Empty + blueGoalScore;
        textGoalCountRight.text = string.Empty + redGoalScore;

        // Cars stay frozen until the next kickoffWait releases them.
        player.GetComponent<Rigidbody>().isKinematic = true;
        bot.GetComponent<Rigidbody>().isKinematic = true;
        switch (botCount)
        {
            case (2):
                bot2.GetComponent<Rigidbody>().isKinematic = true;
                break;
            case (3):
                bot2.GetComponent<Rigidbody>().isKinematic = true;
                bot3.GetComponent<Rigidbody>().isKinematic = true;
                break;
        }

        isNotReseted = true;
    }

    /// <summary>
    /// Resets scores, clock, xp and texts, brings back the player that endMode hid, and restarts at
    /// kickoff. The kickoff reset then re-enables the ball, and kickoffWait releases the bodies.
    /// </summary>
    public void startNewMatch()
    {
        isNotReseted = true;
        blueGoalScore = 0;
        redGoalScore = 0;
        textGoalCountLeft.text = string.Empty + blueGoalScore;
        textGoalCountRight.text = string.Empty + redGoalScore;
        m_matchTimeLeft = 300;
        textTimeLeft.text = "05:00";
        xpPoints = 0;
        xpPointText.text = "XP " + xpPoints;
        scoredTextField.text = string.Empty;
        player.SetActive(true);
        myGameMode = GameMode.KickoffMode;
        m_matchIsActiv = true;
    }

    /// <summary>
    /// Called on each ball hit; the last name set before a goal is the one shown.
    /// </summary>
    public void setLastBallContact(string lastContact)
    {
        lastBallContact = lastContact;
    }
}
