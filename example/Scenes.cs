/*
 * Maps four scene names to builder methods that Engine.Load runs on an empty scene. Each builder
 * creates objects through make and then fills scripts' public fields with objects it has just
 * created, the way inspector references would be set. Objects passed to prefab or
 * Engine.MakePrefab leave the scene list along with their children, so they stay only as templates
 * for copies. The car helpers build on one another: car gives a body, the movement script and two
 * ground triggers; bot makes it kinematic and adds the AI; netCar adds the network, kick and chat
 * scripts. The online builder finishes by doing the host's lobby work itself.
 */
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, as Unity's scene files would hold it: the objects, their tags, components
/// and inspector fields, and the prefabs. The arena runs along z from the blue goal (z -112) to the
/// red one (z 112) around x -300.
/// </summary>
public static class Scenes
{
    public static void register()
    {
        // These keys are the names that Program and Engine.Load use to pick a scene.
        Engine.scenes["MainMenu"] = mainMenu;
        Engine.scenes["Arena"] = arena;
        Engine.scenes["FlyMode"] = flyMode;
        Engine.scenes["Online"] = online;
    }

    private static void mainMenu()
    {
        MainMenuScript menu = make("Menu").AddComponent<MainMenuScript>();
        menu.UsernameTextField = text("NameText", string.Empty);
        menu.UsernameSaveTextField = text("NameInput", string.Empty);
        menu.XPPointsTextField = text("XPText", string.Empty);
        // The newlines in this text come out as \n under the show command.
        make("BotChange").AddComponent<BotChange>().botText = text("BotText", "EASY\n\n1 BOT");
        PlayLocalScript play = make("PlayLocal").AddComponent<PlayLocalScript>();
        // These fields take GameObjects, so each one gets the object that holds the Text.
        play.modeTextObject = text("ModeText", "Local Multiplayer").gameObject;
        play.arenaTextObject = text("ArenaText", "ARENA 1").gameObject;
        play.aiTextObject = text("AIText", "On").gameObject;
        play.serverTextObject = text("ServerText", "myserver").gameObject;
        make("LoadArena").AddComponent<LoadArena>();
        make("Ads").AddComponent<ShowAds>();
    }

    private static void arena()
    {
        GameObject ball = make("Ball", "Ball", null, -300, 2, 0);
        // Without gravity the ball stays at height 2, because nothing in the engine stops a
        // falling body at the ground.
        ball.AddComponent<Rigidbody>().useGravity = false;
        GameObject projector = make("BallProjector", "BallProjector");
        projector.AddComponent<ProjectorScript>();
        // As a child of the projector, the line's local position is taken relative to it.
        make("ProjectorLine", "Untagged", projector).AddComponent<ProjectorLineScript>();
        camera();
        make("Controls").AddComponent<MovementController>();
        make("Ground", "GroundRed");

        // Starts at SpawnBlue1's place, facing +z toward the red goal.
        GameObject player = car("Player", "Player", -300, 0, -60, 0);
        // A kinematic body is not moved by Rigidbody.step, and PlayerMovementScript.FixedUpdate
        // returns early for it, so this car stands still until something clears isKinematic.
        player.GetComponent<Rigidbody>().isKinematic = true;
        player.GetComponent<PlayerMovementScript>().boostText = text("Boost", "100");
        player.AddComponent<SP_KickScript>();
        PlayerMeshController mesh = make("PlayerMesh", "Untagged", player).AddComponent<PlayerMeshController>();
        mesh.playerObject = player;
        // The wheels sit one unit to each side and end, with the left pair turned -90 degrees and
        // the right pair 90.
        mesh.wheelLeftFront = make("WheelLeftFront", "Untagged", mesh.gameObject, -1, 0, 1, -90);
        mesh.wheelLeftRear = make("WheelLeftRear", "Untagged", mesh.gameObject, -1, 0, -1, -90);
        mesh.wheelRightFront = make("WheelRightFront", "Untagged", mesh.gameObject, 1, 0, 1, 90);
        mesh.wheelRightRear = make("WheelRightRear", "Untagged", mesh.gameObject, 1, 0, -1, 90);

        // The bot is built inline as the label's parent, and the label floats 2 units above it;
        // unlike Bot2 and Bot3, this bot stays in the scene.
        GameObject label = make("BotLabel", "Untagged", bot("Bot", "Bot", "BOT", false, false), 0, 2, 0);
        label.AddComponent<Text>().text = "BOT";
        label.AddComponent<BillboardScript>().isY = true;
        label.AddComponent<ScaleLabelScript>();

        BallTarget target = make("AIBall", "AIBall").AddComponent<BallTarget>();
        target.ball = ball;
        // The AI's goal target is the red goal's spot at z 112.
        target.goalTarget = make("AIGoal", "AIGoal", null, -300, 0, 112);
        // The AI marks lie in the red half; the keeper's marks are turned 180 degrees to face the
        // field.
        make("AI1", "AI1", null, -310, 0, 95);
        make("AI2", "AI2", null, -290, 0, 95);
        make("AI3", "AI3", null, -310, 0, 30);
        make("AI4", "AI4", null, -290, 0, 30);
        make("AIKeeper", "AIKeeper", null, -300, 0, 110, 180);
        make("KeeperP1", "KeeperP1", null, -300, 0, 100, 180);

        // The simpler bot: it only drives at the ball target.
        SP_NewAI newBot = car("NewBot", "Untagged", -330, 0, 60, 180).AddComponent<SP_NewAI>();
        // The simpler bot shares the BallTarget's object and its goal target.
        newBot.ballTarget = target.gameObject;
        newBot.goalTarget = target.goalTarget;

        // One explosion prefab is shared by both goals.
        GameObject explosion = prefab("Explosion");
        explosion.AddComponent<DestroyScript>();
        foreach (bool isBlue in new[] { true, false })
        {
            // side is -1 for blue and 1 for red, which puts the goals at z -112 and 112 and their
            // bars at z -110 and 110, 8 units up.
            float side = isBlue ? -1 : 1;
            SP_GoalScript goal = make(isBlue ? "GoalBlue" : "GoalRed", "Untagged", null, -300, 0, 112 * side).AddComponent<SP_GoalScript>();
            goal.isBlue = isBlue;
            goal.explosion = explosion;
            GameObject bar = make(isBlue ? "GoalBarBlue" : "GoalBarRed", "Untagged", null, -300, 8, 110 * side);
            bar.AddComponent<Animator>();
            GoalBarScript barScript = bar.AddComponent<GoalBarScript>();
            // The bar script's goal field points to the bar's own object.
            barScript.goal = bar;
            barScript.isBlue = isBlue;
        }

        GameObject pad = make("BoostPad", "Untagged", null, -330, 0, 0);
        // PlayerMovementScript refills boost only when the touched object is the m_pickupChild of
        // an ItemScript found in its parents, so the pickup must stay a child of the pad.
        pad.AddComponent<ItemScript>().m_pickupChild = make("BoostPadPickup", "Untagged", pad);

        SP_GameController game = make("GameController", "GameController").AddComponent<SP_GameController>();
        game.timeLeftTextObject = text("TimeLeft", "05:00").gameObject;
        game.countDownTextObject = text("CountDown", string.Empty).gameObject;
        game.goalCountLeftObject = text("GoalsLeft", "0").gameObject;
        game.goalCountRightObject = text("GoalsRight", "0").gameObject;
        game.xpPointText = text("XP", "XP 0");
        game.scoredTextField = text("Scored", string.Empty);
        game.countDownObject = make("CountDownAnim");
        game.countDownObject.AddComponent<Animator>();
        game.rematchDialog = make("Rematch");
        // The rematch dialog starts hidden; find still reaches it, but contact refuses it while it
        // is inactive.
        game.rematchDialog.SetActive(false);
        game.spawnPointBall = make("BallSpawn", "Untagged", null, -300, 2, 0);
        // Blue spawns are at z -60 and -50 facing +z; red spawns mirror them at z 60 and 50,
        // turned 180 degrees.
        game.spawnBlue1 = make("SpawnBlue1", "Untagged", null, -300, 0, -60);
        game.spawnBlue2 = make("SpawnBlue2", "Untagged", null, -320, 0, -50);
        game.spawnBlue3 = make("SpawnBlue3", "Untagged", null, -280, 0, -50);
        game.spawnRed1 = make("SpawnRed1", "Untagged", null, -300, 0, 60, 180);
        game.spawnRed2 = make("SpawnRed2", "Untagged", null, -320, 0, 50, 180);
        game.spawnRed3 = make("SpawnRed3", "Untagged", null, -280, 0, 50, 180);
        // The field names are spelled as the script declares them.
        game.bot2Perfab = bot("Bot2", "Bot2", "BOT 2", true, false);
        game.bot3Perfab = bot("Bot3", "Bot3", "KEEPER", false, true);
        // Both bots are set up fully first, then taken out of the scene with their triggers, so
        // only copies made from them ever run.
        Engine.MakePrefab(game.bot2Perfab);
        Engine.MakePrefab(game.bot3Perfab);
    }

    private static void flyMode()
    {
        make("Controls").AddComponent<MovementController>();
        // The spawn point and the car start at the same place, 10 units up.
        GameObject spawn = make("PlayerSpawn", "Untagged", null, -300, 10, -30);
        GameObject player = car("Player", "Player", -300, 10, -30, 0);
        // Here the car falls under Rigidbody.step's gravity; FixedUpdate keeps the body's vertical
        // speed, so after one second it moves down at about 9.81 per second.
        player.GetComponent<Rigidbody>().useGravity = true;
        player.GetComponent<PlayerMovementScript>().boostText = text("Boost", "100");
        // One ring is placed in the scene, and a second is kept as the prefab that
        // FlyModeController gets.
        make("Ring", "Ring", null, -300, 10, 0).AddComponent<Ring>();
        GameObject ring = prefab("Ring");
        // prefab gives the object no tag, so the tag is set afterward.
        ring.tag = "Ring";
        ring.AddComponent<Ring>();

        FlyModeController fly = make("FlyController", "Fly").AddComponent<FlyModeController>();
        fly.player = player;
        fly.playerSpawn = spawn;
        fly.ring = ring;
        fly.xpPointsText = text("XP", "XP  0");
        fly.xpRecordText = text("Best", string.Empty);
        fly.stageText = text("Stage", "STAGE  1");
    }

    private static void online()
    {
        make("Controls").AddComponent<MovementController>();
        make("Ground", "GroundRed");
        camera();
        GameObject explosion = prefab("Explosion");
        explosion.AddComponent<DestroyScript>();
        // Online, the ball exists only as the GameController's prefab, not in the scene.
        GameObject ball = prefab("Ball");
        ball.tag = "Ball";
        ball.AddComponent<Rigidbody>().useGravity = false;
        ball.AddComponent<BallScript>();
        // Player1 starts at z -60 facing red and Player2 at z 60 turned toward blue; both are
        // tagged Player.
        GameObject player1 = netCar("Player1", -60, 0);
        GameObject player2 = netCar("Player2", 60, 180);

        GameController game = make("GameController", "GameController").AddComponent<GameController>();
        game.timeLeftTextObject = text("TimeLeft", "05:00").gameObject;
        game.countDownTextObject = text("CountDown", string.Empty).gameObject;
        game.goalCountLeftObject = text("GoalsLeft", "0").gameObject;
        game.goalCountRightObject = text("GoalsRight", "0").gameObject;
        game.fxAudioSource = game.gameObject.AddComponent<AudioSource>();
        game.countdownNormal = new AudioClip { name = "CountdownNormal" }; // blank placeholders
        game.countdownEnd = new AudioClip { name = "CountdownEnd" };
        game.ballObjectPrefab = ball;
        game.spBlue1 = spawnPoint("SpawnBlue1", -310, -60, 0);
        game.spBlue2 = spawnPoint("SpawnBlue2", -290, -60, 0);
        game.spRed1 = spawnPoint("SpawnRed1", -310, 60, 180);
        game.spRed2 = spawnPoint("SpawnRed2", -290, 60, 180);
        foreach (bool isBlue in new[] { true, false })
        {
            GoalScript goal = make(isBlue ? "GoalBlue" : "GoalRed", "Untagged", null, -300, 0, isBlue ? -112 : 112).AddComponent<GoalScript>();
            goal.m_isGoalBlue = isBlue;
            goal.explosionObject = explosion;
            // Each goal is given the controller's object.
            goal.gameControllerObject = game.gameObject;
        }

        make("Chat").AddComponent<ChatController>();
        for (int i = 1; i <= 6; i++)
        {
            // Each chat field is tagged with its own name, ChatField1 to ChatField6.
            text("ChatField" + i, string.Empty).gameObject.tag = "ChatField" + i;
        }

        // What the lobby and the network manager do on the host once this scene is loaded.
        NetworkLobbyHook hook = make("LobbyHook").AddComponent<NetworkLobbyHook>();
        // No network manager is passed. The first lobby player takes the saved "name" (Player if
        // none is saved) and blue, the second is Guest in red.
        hook.OnLobbyServerSceneLoadedForPlayer(null, lobbyPlayer("LobbyPlayer1", PlayerPrefs.GetString("name", "Player"), Color.blue), player1);
        hook.OnLobbyServerSceneLoadedForPlayer(null, lobbyPlayer("LobbyPlayer2", "Guest", Color.red), player2);
        // This must happen inside the builder, before the first frame runs Start:
        // PlayerMovementScript hooks up the MovementController only for a Player-tagged car whose
        // PlayerNetController reports isLocalPlayer.
        NetworkServer.SetLocalPlayer(player1);
        NetworkServer.SpawnObjects();
    }

    /// <summary>
    /// turn is a yaw in degrees about the y axis, and the position is local to the parent when
    /// there is one.
    /// </summary>
    private static GameObject make(string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0, float z = 0, float turn = 0)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        if (parent != null)
        {
            // The parent is set before the local position, so x, y and z are offsets from the
            // parent.
            o.transform.parent = parent.transform;
        }
        o.transform.localPosition = new Vector3(x, y, z);
        o.transform.localRotation = Quaternion.Euler(0, turn, 0);
        return o;
    }

    private static GameObject prefab(string name)
    {
        // The prefab starts untagged at the origin with no components, and callers add those
        // afterward.
        GameObject o = make(name);
        Engine.MakePrefab(o);
        return o;
    }

    private static Text text(string name, string value)
    {
        Text t = make(name).AddComponent<Text>();
        t.text = value;
        return t;
    }

    private static void camera()
    {
        // The camera sits 130 units behind the middle line, 25 up, and is tagged MainCamera so
        // that Camera.main finds it.
        GameObject camera = make("MainCamera", "MainCamera", null, -300, 25, -130);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
    }

    /// <summary>
    /// A car without gravity (the stand-in has no ground to stop it), with the front and rear
    /// triggers that tell it when it stands on the ground.
    /// </summary>
    private static GameObject car(string name, string tag, float x, float y, float z, float turn)
    {
        GameObject car = make(name, tag, null, x, y, z, turn);
        car.AddComponent<Rigidbody>().useGravity = false;
        car.AddComponent<PlayerMovementScript>();
        // Only the front trigger sets m_isFrontCollider; the rear one, one unit behind, keeps the
        // default.
        make(name + "Front", "Untagged", car, 0, 0, 1).AddComponent<PlayerTriggerScript>().m_isFrontCollider = true;
        make(name + "Rear", "Untagged", car, 0, 0, -1).AddComponent<PlayerTriggerScript>();
        return car;
    }

    private static GameObject bot(string name, string tag, string playerName, bool isWingman, bool isGoalKeeper)
    {
        // Every bot starts at the first red spawn, facing the blue goal.
        GameObject bot = car(name, tag, -300, 0, 60, 180);
        bot.GetComponent<Rigidbody>().isKinematic = true;
        // PlayerMovementScript.getPlayerName prefers this name over the saved player name.
        bot.GetComponent<PlayerMovementScript>().playerName = playerName;
        bot.AddComponent<SP_KickScript>();
        SP_AIScript ai = bot.AddComponent<SP_AIScript>();
        ai.isWingman = isWingman;
        ai.isGoalKeeper = isGoalKeeper;
        return bot;
    }

    private static GameObject netCar(string name, float z, float turn)
    {
        // The method is qualified because the local car, declared in this same statement, would
        // otherwise hide it.
        GameObject car = Scenes.car(name, "Player", -300, 0, z, turn);
        car.AddComponent<PlayerNetController>();
        car.AddComponent<PlayerKickScript>();
        car.AddComponent<ChatScript>();
        return car;
    }

    private static GameObject spawnPoint(string name, float x, float z, float turn)
    {
        GameObject point = make(name, "Untagged", null, x, 0, z, turn);
        point.AddComponent<PlayerSpawnpointScript>();
        return point;
    }

    private static GameObject lobbyPlayer(string name, string playerName, Color color)
    {
        LobbyPlayer player = make(name).AddComponent<LobbyPlayer>();
        player.playerName = playerName;
        player.playerColor = color;
        return player.gameObject;
    }
}
