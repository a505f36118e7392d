/*
 * Runs the game through Program.Execute text commands such as "load Arena", "wait 4" or "enter
 * GoalRed Ball", then reads back texts, positions, rigidbodies and PlayerPrefs. xUnit builds a new
 * GameTests for each test, so the constructor resets the shared engine state first, but static
 * game fields it does not touch, such as PlayLocalScript's flags, carry over from earlier tests.
 * Within one test the commands build on each other, so each assertion sees everything the earlier
 * commands left in the scene.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each part of the game run through the example's scenes and commands, then the rules it rests on.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Runs before each test: DeleteAll empties the values and rewrites PlayerPrefs.txt, so no
    /// name, XP, bot count or fly record is stored, and quit is cleared because the menu test sets
    /// it.
    /// </summary>
    public GameTests()
    {
        Scenes.register();
        Console.SetError(TextWriter.Null); // the bots' status log
        PlayerPrefs.DeleteAll();
        Engine.quit = false;
    }

    /// <summary>
    /// Commands run one after another, so later ones act on the scene the earlier ones left.
    /// </summary>
    private static void run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Execute(command);
        }
    }

    private static GameObject find(string name) { return Program.find(name); }
    private static string text(string name) { return find(name).GetComponent<Text>().text; }
    private static Vector3 position(string name) { return find(name).transform.position; }
    private static Rigidbody body(string name) { return find(name).GetComponent<Rigidbody>(); }

    /// <summary>
    /// Compares straight-line distance, not each axis: (0,0,0) and (0.006,0.006,0.006) are about
    /// 0.0104 apart and fail, though each coordinate is within 0.01.
    /// </summary>
    private static void near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
    }

    [Fact]
    public void menuShowsAndSavesTheNameShowsXpAndQuits()
    {
        PlayerPrefs.SetInt("xp", 120);
        run("load MainMenu");
        Assert.Equal("Enter your name", text("NameText"));
        Assert.Equal("XP 120", text("XPText"));
        run("type NameInput Bob", "click Menu savePlayerName", "load MainMenu");
        Assert.Equal("Bob", text("NameText"));
        // Saving with nothing typed stores an empty name, which shows as empty rather than as the
        // prompt.
        run("type NameInput", "click Menu savePlayerName", "load MainMenu");
        Assert.Equal(string.Empty, text("NameText"));
        run("click Menu pushExitButton");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void botCountStaysBetweenOneAndThreeWithItsLabel()
    {
        PlayerPrefs.SetInt("BotCount", 3);
        // The stored 3 does not carry into the first press: minus gives 1, not 2.
        run("load MainMenu", "click BotChange minus");
        Assert.Equal(1, PlayerPrefs.GetInt("BotCount", 0));
        Assert.Equal("EASY\n\n1 BOT", text("BotText"));
        // From 1, the third plus is ignored at 3; BOT is singular only for a count of 1.
        run("click BotChange plus", "click BotChange plus", "click BotChange plus");
        Assert.Equal(3, PlayerPrefs.GetInt("BotCount", 0));
        Assert.Equal(" SERIOUSLY ?\n\n3 BOTS", text("BotText"));
        run("click BotChange minus");
        Assert.Equal(2, PlayerPrefs.GetInt("BotCount", 0));
        Assert.Equal("HARD\n\n2 BOTS", text("BotText"));
    }

    [Fact]
    public void localPlaySettingsFlipTheirFlagsAndLabels()
    {
        run("load MainMenu");
        // The flags are static and may be left flipped by an earlier test, so they are read first
        // and each click is checked as a flip with the matching label.
        bool mode = PlayLocalScript.isLocalMultiplayer, ai = PlayLocalScript.isUsingAI;
        run("click PlayLocal setgameMode", "click PlayLocal setAI");
        Assert.Equal(!mode, PlayLocalScript.isLocalMultiplayer);
        Assert.Equal(mode ? "Singleplayer" : "Local Multiplayer", text("ModeText"));
        Assert.Equal(!ai, PlayLocalScript.isUsingAI);
        Assert.Equal(ai ? "Off" : "On", text("AIText"));
        run("click PlayLocal setgameMode");
        Assert.Equal(mode, PlayLocalScript.isLocalMultiplayer);
        Assert.Equal(mode ? "Local Multiplayer" : "Singleplayer", text("ModeText"));
    }

    [Fact]
    public void loadArenaReplacesTheScene()
    {
        // The last word is passed to loadArena as the scene name.
        run("load MainMenu", "click LoadArena loadArena Arena");
        Assert.NotNull(GameObject.Find("GameController").GetComponent<SP_GameController>());
        Assert.Null(GameObject.Find("Menu"));
    }

    [Fact]
    public void bannerLoadsAtTheBottomAndHidesAndShows()
    {
        // The banner reports on standard output; the finally restores the console even if a
        // command throws.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            run("load MainMenu", "click Ads hideAds", "click Ads showAds", "load Arena");
        }
        finally
        {
            Console.SetOut(console);
        }
        // The fourth line comes from loading Arena, so the scene change destroys the banner.
        string[] lines = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(new[] { "Banner YOUR_AD_UNIT_ID 320x50 loaded at Bottom", "Banner hidden", "Banner shown", "Banner destroyed" }, lines);
    }

    [Fact]
    public void matchKicksOffScoresEndsAndRestarts()
    {
        PlayerPrefs.SetString("name", "Bob");
        PlayerPrefs.SetInt("xp", 1000);
        // The car is still frozen 3.9 seconds after load and free by 5.1, when the clock reads
        // 04:58.
        run("load Arena", "wait 3.9");
        Assert.True(body("Player").isKinematic);
        run("wait 1.2");
        Assert.False(body("Player").isKinematic);
        Assert.Equal("04:58", text("TimeLeft"));

        // The front touch makes Bob the last toucher; the red-net goal counts for the left side
        // and gives 100 XP with no bot count stored.
        run("wait 4", "enter PlayerFront Ball", "wait 0.1", "enter GoalRed Ball", "wait 0.1");
        Assert.Equal("1", text("GoalsLeft"));
        Assert.Equal("XP 100", text("XP"));
        Assert.Contains("Scored by</size></color>\n<color=white><size=70>Bob<", text("Scored"));
        Assert.False(find("Ball").activeSelf);

        // About 4.2 seconds after the goal, car and ball are back at their kickoff spots.
        run("wait 4.1");
        near(position("SpawnBlue2"), position("Player"));
        near(new Vector3(-300, 2, 0), position("Ball"));
        Assert.True(find("Ball").activeSelf);

        // Winning 1-0 adds the match's 600 XP to the stored 1000, and the 1600 is saved.
        run("wait 300");
        Assert.Equal("00:00", text("TimeLeft"));
        Assert.Equal("<color=white>WINNER!\nXP 600    OVERALL: 1600</color>", text("Scored"));
        Assert.Equal(1600, PlayerPrefs.GetInt("xp", 0));
        Assert.False(find("Player").activeSelf);
        Assert.True(find("Rematch").activeSelf);
        Assert.True(body("Bot").isKinematic);

        run("click GameController startNewMatch", "wait 0.1");
        Assert.True(find("Player").activeSelf);
        Assert.Equal("0", text("GoalsLeft"));
        Assert.Equal("05:00", text("TimeLeft"));
        Assert.Equal("XP 0", text("XP"));
    }

    [Fact]
    public void botsSpawnAttackKeepAndTheSimpleBotChases()
    {
        PlayerPrefs.SetInt("BotCount", 3);
        // AIBall sits 2.8 units from the ball on the side away from AIGoal: with the goal along -z
        // from the ball, it is 2.8 units along +z.
        run("load Arena");
        Assert.NotNull(GameObject.FindWithTag("Bot2"));
        Assert.NotNull(GameObject.FindWithTag("Bot3"));
        Vector3 ball = position("Ball");
        near(ball + (ball - position("AIGoal")).normalized * 2.8f, position("AIBall"));

        run("wait 9.1");
        Assert.Equal(20f, body("NewBot").velocity.magnitude, 3);
        // Facing -z, the bot steers fully one way; two seconds later a dot above 0.9 means it
        // faces AIBall within about 26 degrees.
        find("Bot").transform.rotation = Quaternion.Euler(0, 180, 0);
        run("move Bot -260 0 60", "wait 0.1");
        PlayerMovementScript bot = find("Bot").GetComponent<PlayerMovementScript>();
        Assert.Equal(1f, bot.getTurnValue());
        run("wait 2");
        Vector3 toTarget = (position("AIBall") - position("Bot")).normalized;
        Assert.True(Vector3.Dot(find("Bot").transform.forward, toTarget) > 0.9f);

        // Frozen, Bot3 keeps the line z = 112 at the ball's x; with the ball raised to y 6 it
        // follows x -295 and rises, staying on the line.
        run("move Bot3 -300 0 106", "wait 0.1");
        near(new Vector3(position("Ball").x, 0, 112), position("Bot3"));
        Assert.True(body("Bot3").isKinematic);
        run("move Ball -295 6 105", "wait 0.2");
        Assert.Equal(-295f, position("Bot3").x);
        Assert.Equal(112f, position("Bot3").z);
        Assert.True(position("Bot3").y > 1);
        Assert.Equal(0f, body("NewBot").velocity.magnitude);
    }

    [Fact]
    public void carDrivesBoostsJumpsKicksAndTakesPickups()
    {
        // Speed along z is 20 driving and 35 boosting; the gauge may read 20 or 21.
        run("load Arena", "wait 4.1", "click Controls setPlayerDriveForwardInput true", "wait 0.5");
        Assert.Equal(20f, body("Player").velocity.z, 3);
        run("click Controls setPlayerBoostInput true", "wait 0.5");
        Assert.Equal(35f, body("Player").velocity.z, 3);
        Assert.InRange(int.Parse(text("Boost")), 20, 21);
        run("click Controls setPlayerBoostInput false");

        run("click Controls setPlayerHorizontalInput 1", "wait 0.1");
        Assert.Equal(110f, find("WheelRightFront").transform.localEulerAngles.y, 2);
        // Jump input gives no lift until a ground stay is reported, then 8.
        run("click Controls setPlayerHorizontalInput 0", "click Controls setPlayerJumpInput true", "wait 0.1");
        Assert.Equal(0f, body("Player").velocity.y);
        run("stay PlayerFront Ground", "wait 0.1");
        Assert.Equal(8f, body("Player").velocity.y);

        run("click Controls setPlayerGroundKickInput true", "wait 0.1", "enter PlayerRear Ball", "wait 0.05");
        Assert.True(body("Ball").velocity.magnitude > 40);

        // The pad is still hidden 9.8 seconds after pickup and back by 10.3.
        run("enter Player BoostPadPickup", "wait 0.1");
        Assert.Equal("100", text("Boost"));
        Assert.False(find("BoostPadPickup").activeSelf);
        run("wait 9.7");
        Assert.False(find("BoostPadPickup").activeSelf);
        run("wait 0.5");
        Assert.True(find("BoostPadPickup").activeSelf);
    }

    [Fact]
    public void cameraShowsTheGoalAfterAGoalAndTheBallAtKickoffAndMarkersFollow()
    {
        // At ball height 3 the projector sits under it at y 0.1 with its line scaled to 6.
        run("load Arena", "move Ball -290 3 10", "wait 0.05");
        near(new Vector3(-290, 0.1f, 10), position("BallProjector"));
        Assert.Equal(6f, find("ProjectorLine").transform.localScale.y, 3);
        Assert.Equal(0f, find("BotLabel").transform.eulerAngles.x);

        CameraController camera = find("MainCamera").GetComponent<CameraController>();
        // The camera leaves the ball after a goal, closes on (-300, 25, 0) within a second, and
        // ball cam returns by 4.2 seconds after the goal.
        run("wait 9", "enter GoalRed Ball", "wait 0.1");
        Assert.False(camera.isBallCam);
        Assert.NotNull(GameObject.Find("Explosion"));
        float before = Vector3.Distance(position("MainCamera"), new Vector3(-300, 25, 0));
        run("wait 1");
        Assert.True(Vector3.Distance(position("MainCamera"), new Vector3(-300, 25, 0)) < before);
        Assert.Null(GameObject.Find("Explosion"));
        run("wait 3.1");
        Assert.True(camera.isBallCam);
    }

    [Fact]
    public void flyModeCountsRingsAndStagesAndBanksAFall()
    {
        PlayerPrefs.SetInt("xp", 10);
        PlayerPrefs.SetInt("FlyRecord", 200);
        // Rings step 120 along z, so five reach 600 and stage 2.
        run("load FlyMode", "enter Ring Player", "wait 0.02");
        Assert.Equal("XP  50", text("XP"));
        Assert.Equal(120f, position("Ring").z);
        for (int i = 0; i < 4; i++)
        {
            run("enter Ring Player", "wait 0.02");
        }
        Assert.Equal(600f, position("Ring").z);
        Assert.Equal("STAGE  2", text("Stage"));

        // After the wait, five rings at 50 each give 250, beating the record of 200, and 10 + 250
        // = 260 XP is saved; ring and stage reset.
        run("wait 3");
        Assert.Equal("BEST  250", text("Best"));
        Assert.Equal(250, PlayerPrefs.GetInt("FlyRecord", 0));
        Assert.Equal(260, PlayerPrefs.GetInt("xp", 0));
        Assert.Equal("STAGE  1", text("Stage"));
        near(new Vector3(-300, 10, 0), position("Ring"));
        Assert.True(position("Player").y > 0);
    }

    [Fact]
    public void onlineMatchTakesTheLobbyPlayersScoresAndKicks()
    {
        PlayerPrefs.SetString("name", "Bob");
        run("load Online");
        // The local car takes the stored name and blue, the other car red.
        PlayerNetController local = find("Player1").GetComponent<PlayerNetController>();
        Assert.Equal("Bob", local.getPlayerName());
        Assert.Equal(Color.blue, local.getPlayerColor());
        Assert.Equal(Color.red, find("Player2").GetComponent<PlayerNetController>().getPlayerColor());
        Assert.True(body("Player1").isKinematic);

        GameController game = find("GameController").GetComponent<GameController>();
        // The normal countdown sound plays at 3.1 seconds and the end sound at 6.1, when the car
        // is freed.
        run("wait 3.1");
        Assert.Same(game.countdownNormal, game.fxAudioSource.clip);
        run("wait 3");
        Assert.Same(game.countdownEnd, game.fxAudioSource.clip);
        Assert.False(body("Player1").isKinematic);
        Assert.Equal("04:59", text("TimeLeft"));

        // An RPC that sets the ball before the car's first hit.
        find("Player1").GetComponent<PlayerKickScript>().RpcAddClientForce(Vector3.zero, position("Ball"), Vector3.zero, 1, 0);
        run("click Controls setPlayerDriveForwardInput true", "wait 0.5", "enter Player1Front Ball", "wait 0.05");
        Assert.True(body("Ball").velocity.z > 20);

        // With SpawnBlue1 occupied, Player1 goes to SpawnBlue2; the ball is only required within 1
        // unit of kickoff.
        run("enter SpawnBlue1 Player2", "enter GoalBlue Ball", "wait 0.02");
        Assert.Equal("0", text("GoalsLeft"));
        Assert.Equal("1", text("GoalsRight"));
        near(position("SpawnBlue2"), position("Player1"));
        Assert.True(Vector3.Distance(new Vector3(-300, 2, 0), position("Ball")) < 1);

        run("wait 305");
        Assert.Equal("00:00", text("TimeLeft"));
        Assert.True(body("Player1").isKinematic);

        // A peer whose own car is spawned after the scene started.
        Engine.scenes["OnlineLate"] = () => { Engine.scenes["Online"](); find("Player1").SetActive(false); };
        // This entry stays in the static scene table after the test.
        run("load OnlineLate", "wait 1");
        find("Player1").SetActive(true);
        // The late car is still freed, with the clock at 04:59.
        run("wait 5.1");
        Assert.False(body("Player1").isKinematic);
        Assert.Equal("04:59", text("TimeLeft"));
    }

    [Fact]
    public void quickChatMovesTheLinesUpUnderTheColouredName()
    {
        PlayerPrefs.SetString("name", "Bob");
        // Two messages fill the bottom two fields, newest last.
        run("load Online", "click Chat getChatInput 1", "click Chat getChatInput 7");
        Assert.Equal(string.Empty, text("ChatField4"));
        Assert.Equal("<color=#ACD2FFFF>Bob: </color>Nice Shot!", text("ChatField5"));
        Assert.Equal("<color=#ACD2FFFF>Bob: </color>Defend", text("ChatField6"));
    }

    // The rules the game rests on

    [Fact]
    public void aGoalScoresForTheOtherSideAndGoalXpFollowsTheBotCount()
    {
        PlayerPrefs.SetInt("BotCount", 2);
        // The blue net scores for the right side with no XP; the red net with two bots gives 250,
        // against 100 with no bot count stored.
        run("load Arena", "wait 9", "enter GoalBlue Ball", "wait 0.1");
        Assert.Equal("0", text("GoalsLeft"));
        Assert.Equal("1", text("GoalsRight"));
        Assert.Equal("XP 0", text("XP"));
        run("wait 8.2", "enter GoalRed Ball", "wait 0.1");
        Assert.Equal("1", text("GoalsLeft"));
        Assert.Equal("XP 250", text("XP"));
        run("wait 1"); // a goal just after kickoff still pauses the match
        Assert.True(body("Player").isKinematic);
    }

    [Fact]
    public void aTouchNamesTheLastToucherAndOnlyAKickingCarFiresTheBall()
    {
        PlayerPrefs.SetString("name", "Bob");
        // A touch without kick input leaves the ball still; the later bot touch makes BOT the
        // scorer.
        run("load Arena", "wait 9", "enter PlayerFront Ball", "wait 0.05");
        Assert.Equal(0f, body("Ball").velocity.magnitude);
        run("enter BotFront Ball", "wait 0.05", "enter GoalRed Ball", "wait 0.1");
        Assert.Contains(">BOT<", text("Scored"));
    }

    [Fact]
    public void aDrawGivesDrawXpAndALossGivesNone()
    {
        PlayerPrefs.SetInt("xp", 50);
        // A goalless draw is worth 100, so 50 becomes 150; a 0-1 loss shows no result and adds
        // nothing.
        run("load Arena", "wait 305");
        Assert.Equal("<color=white>DRAW\nXP 100    OVERALL: 150</color>", text("Scored"));
        Assert.Equal(150, PlayerPrefs.GetInt("xp", 0));

        run("load Arena", "wait 9", "enter GoalBlue Ball", "wait 305");
        Assert.Equal("00:00", text("TimeLeft"));
        Assert.Equal(string.Empty, text("Scored"));
        Assert.Equal(150, PlayerPrefs.GetInt("xp", 0));
    }

    [Fact]
    public void boostRunsOutAFrozenCarStaysAndOneGroundedEndIsEnoughToJump()
    {
        run("load Arena", "click Controls setPlayerDriveForwardInput true", "wait 1");
        near(position("SpawnBlue1"), position("Player"));

        // Boost from 4.5 to 6 seconds empties the gauge, leaving plain driving speed 20.
        run("wait 3.5", "click Controls setPlayerBoostInput true", "wait 1.5");
        Assert.Equal("0", text("Boost"));
        Assert.Equal(20f, body("Player").velocity.z, 3);

        // The rear still touching Ground is enough to jump.
        run("stay PlayerFront Ground", "stay PlayerRear Ground", "exit PlayerFront Ground");
        run("click Controls setPlayerJumpInput true", "wait 0.05");
        Assert.Equal(8f, body("Player").velocity.y);
    }

    [Fact]
    public void aBotStuckForFiveSecondsIsMovedBackAndSetUpright()
    {
        // Held 5.2 seconds at (-290, 0, 60), the bot is put 4 units back along x and z with yaw 0.
        run("load Arena", "wait 9", "move Bot -290 0 60");
        body("Bot").isKinematic = true; // held by a wall
        run("wait 5.2");
        near(new Vector3(-294, 0, 56), position("Bot"));
        Assert.Equal(0f, find("Bot").transform.eulerAngles.y);
    }

    [Fact]
    public void onlineGoalSkipsTakenSpawnPointsAndKeepsTheCarWhenAllAreTaken()
    {
        // With both blue spawns occupied the car stays put; once SpawnBlue1 is freed, the next
        // goal puts it there.
        run("load Online", "wait 6.1", "move Player1 -300 0 -20");
        run("enter SpawnBlue1 Player2", "enter SpawnBlue2 Player2", "enter GoalRed Ball", "wait 0.02");
        Assert.Equal("1", text("GoalsLeft"));
        near(new Vector3(-300, 0, -20), position("Player1"));
        run("wait 6", "exit SpawnBlue1 Player2", "enter GoalRed Ball", "wait 0.02");
        near(position("SpawnBlue1"), position("Player1"));
    }

    [Fact]
    public void aFlyRunBelowTheBestKeepsItButStillAddsXp()
    {
        PlayerPrefs.SetInt("FlyRecord", 200);
        // One ring gives 50, below the best of 200, so the record stays but XP rises from 0 to 50.
        run("load FlyMode", "enter Ring Player", "wait 3");
        Assert.Equal("BEST  200", text("Best"));
        Assert.Equal(200, PlayerPrefs.GetInt("FlyRecord", 0));
        Assert.Equal(50, PlayerPrefs.GetInt("xp", 0));
    }
}
