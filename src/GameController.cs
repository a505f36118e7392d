/*
 * Runs a networked match in which each client drives its own car, kept kinematic (frozen) outside
 * play, through a state machine. On start the server spawns the ball and, after 3 seconds,
 * broadcasts KickOff. Each client's Update then runs the mode for the current state: the kickoff
 * counts down 3 seconds with sounds, then the server switches to Play, where a local five-minute
 * clock runs. A goal trigger calls setGoalCount on the server, which by RPC adds the score, enters
 * Goal and resets the ball. Goal mode moves the car to a free spawn point, refreshes the score
 * text and asks for KickOff again.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using UnityEngine.UI;

public class GameController : NetworkBehaviour {

	public GameObject timeLeftTextObject;
	public GameObject countDownTextObject;
	public GameObject goalCountLeftObject;
	public GameObject goalCountRightObject;
	public GameObject spRed1;
	public GameObject spRed2;
	public GameObject spBlue1;
	public GameObject spBlue2;
	public AudioSource fxAudioSource;
	public AudioClip countdownNormal;
	public AudioClip countdownEnd;

	private Text textTimeLeft;
	private Text textCountDown;
	private Text textGoalCountLeft;
	private Text textGoalCountRight;

	/// <summary>
	/// Seconds left in the kickoff countdown; only GoalModus puts it back to 3, which also lets the
	/// next kickoff start its sound again.
	/// </summary>
	private float m_countDownTime = 3.0f;
	private GameObject playerObject;
	private Rigidbody playerRb;

	private GameObject ballObject;
	public GameObject ballObjectPrefab;

	[SyncVar] 
	private bool m_2vs2isRunning; // currently 2vs2 Modus disabled

	/// <summary>
	/// Cycle is KickOff, Play, Goal, then back to KickOff; Stop is the default, so Update does
	/// nothing until the first RPC arrives, and nothing again once the match time is up.
	/// </summary>
	private enum GameState{Stop, KickOff, Goal, Play} //KickOff: playing not possible, Goal: when team scored goal, Play: game mechanic
	[SyncVar] private GameState gameState;
	[SyncVar] private int goalCountBlue;
	[SyncVar] private int goalCountRed;
	[SyncVar] private string lastBallContact;

	/// <summary>
	/// Match clock in seconds, not synced: each client counts its own copy down during Play.
	/// </summary>
	private float m_matchTimeLeft;

	private void Awake()
	{
		Application.targetFrameRate = 300;
	}

	// Use this for initialization
	void Start () 
	{
		// The Text components are fetched on every retry from Update until the local player is
		// found, so the modes can always write to them.
		textTimeLeft = timeLeftTextObject.GetComponent<Text> ();
		textCountDown = countDownTextObject.GetComponent<Text> ();
		textGoalCountLeft = goalCountLeftObject.GetComponent<Text> ();
		textGoalCountRight = goalCountRightObject.GetComponent<Text> ();

		// 300 seconds is five minutes; the clock is also reset on each retry, which happens before
		// any play.
		m_matchTimeLeft = 300;

		// Picks the player with isLocalPlayer; if none is spawned yet, Update calls Start again.
		if (playerObject == null) 
		{
			GameObject[] p = GameObject.FindGameObjectsWithTag ("Player");
			for (int i = 0; i < p.Length; i++) 
			{
				if(p[i].GetComponent<PlayerNetController>().isLocalPlayer)
				{
					playerObject = p[i];
				}
			}
			if (playerObject == null) 
			{
				return;
			}
			playerRb = playerObject.GetComponent<Rigidbody> ();
		}


		// The car stays kinematic until the first kickoff countdown ends and KickOffModus releases
		// it.
		playerRb.isKinematic = true;


	}

	public override void OnStartServer ()
	{
		// Runs only on the server, so one ball is spawned, at the same point RpcResetBallPosition
		// uses after goals.
		CmdSpawnBall ();
		StartCoroutine (GetReadyModus (3.0f));
	}

	[Command]
	private void CmdSpawnBall ()
	{
		GameObject ball = Instantiate (ballObjectPrefab, new Vector3 (-300, 2, 0), Quaternion.identity);
		NetworkServer.Spawn (ball);
	}

	// Update is called once per frame
	void Update () 
	{
		// While no local player exists, Start is retried every frame and no game mode runs.
		if (playerRb == null) 
		{
			Start ();
			return;
		}


		if (gameState == GameState.Play) 
		{
			PlayModus ();
		}
		else if (gameState == GameState.KickOff) 
		{
			KickOffModus ();
		}
		else if (gameState == GameState.Goal) {
			GoalModus ();
		}


	}

	IEnumerator GetReadyModus(float duration)
	{
		yield return new WaitForSeconds (duration);
		if (isServer) 
		{
			// Only the server broadcasts state; clients just wait for the RPC.
			RpcSendGameState (GameState.KickOff);
		}
	}

	private void PlayModus() 
	{
		if (playerRb.isKinematic == true) 
		{
			playerRb.isKinematic = false;
		}
		
		m_matchTimeLeft -= Time.deltaTime;
		// Example: 125.7 seconds left shows "02:05". At zero the car stops and the server ends the
		// match.
		string minutes = Mathf.Floor(m_matchTimeLeft / 60).ToString("00");
		// The float remainder gives the seconds within the current minute.
		string seconds = Mathf.Floor(m_matchTimeLeft % 60).ToString("00");
		textTimeLeft.text = minutes + ":" + seconds;
		if (m_matchTimeLeft <= 0f) 
		{
			textTimeLeft.text = "00:00";
			playerRb.isKinematic = true;
			if (isServer) {
				// Stop makes Update run no mode, so the clock and car stay frozen.
				RpcSendGameState (GameState.Stop);
			}
		}
	}
		
	private void KickOffModus(){

		// The normal clip plays as each kickoff's count starts from 3, the end clip once it drops
		// below 0.5.
		if (m_countDownTime == 3.0f) 
		{
			fxAudioSource.clip = countdownNormal;
			fxAudioSource.Play ();
		}
		// Example: 2.7 shows "3", 1.2 shows "1"; below 0.5 the text is cleared.
		m_countDownTime -= Time.deltaTime;
		textCountDown.text = ""+Mathf.Round (m_countDownTime);
		// Clients keep the car released and keep running this branch each frame until the server's
		// Play RPC arrives.
		if (m_countDownTime < 0) 
		{
			textCountDown.text = string.Empty;
			playerObject.GetComponent<Rigidbody>().isKinematic = false;
			if (isServer) {
				RpcSendGameState (GameState.Play);
			}
		} 
		else if (m_countDownTime < 0.5f) 
		{
			// The clip check starts the end sound once instead of every frame.
			if (fxAudioSource.clip != countdownEnd) 
			{
				fxAudioSource.clip = countdownEnd;
				fxAudioSource.Play ();
			}
			textCountDown.text = string.Empty;
		}
	}

	private void GoalModus(){
		if (playerObject == null) 
		{
			GameObject[] p = GameObject.FindGameObjectsWithTag ("Player");
			for (int i = 0; i < p.Length; i++) 
			{
				if(p[i].GetComponent<PlayerNetController>().isLocalPlayer)
				{
					playerObject = p[i];
				}
			}

		}
		// After each goal the car is frozen and its boost set to 40.
		playerObject.GetComponent<Rigidbody>().isKinematic = true;
		playerObject.GetComponent<PlayerMovementScript>().setBoostValue(40.0f);


		Color color = playerObject.GetComponent<PlayerNetController> ().getPlayerColor();

		// The left score is always the local player's team. Example: a blue player with blue 2,
		// red 1 sees "2" left and "1" right. Any other colour leaves both texts unchanged.
		if (color == Color.blue) 
		{
			textGoalCountLeft.text = "" + goalCountBlue;
			textGoalCountRight.text = "" + goalCountRed;
		} 
		else if (color == Color.red) 
		{
			textGoalCountLeft.text = "" + goalCountRed;
			textGoalCountRight.text = "" + goalCountBlue;
		} 

		// The first spawn point whose canSpawnPlayer is true is used; if neither is, the car stays
		// where it is. Any non-blue colour uses the red points.
		if (color == Color.blue) 
		{
			if (spBlue1.GetComponent<PlayerSpawnpointScript> ().canSpawnPlayer ()) 
			{
				playerObject.transform.position = spBlue1.transform.position;
				playerObject.transform.rotation = spBlue1.transform.rotation;
			} 
			else if (spBlue2.GetComponent<PlayerSpawnpointScript> ().canSpawnPlayer()) 
			{
				playerObject.transform.position = spBlue2.transform.position;
				playerObject.transform.rotation = spBlue2.transform.rotation;
			}
		} 
		else 
		{
			if (spRed1.GetComponent<PlayerSpawnpointScript> ().canSpawnPlayer ()) 
			{
				playerObject.transform.position = spRed1.transform.position;
				playerObject.transform.rotation = spRed1.transform.rotation;
			} 
			else if(spRed2.GetComponent<PlayerSpawnpointScript>().canSpawnPlayer()) 
			{
				playerObject.transform.position = spRed2.transform.position;
				playerObject.transform.rotation = spRed2.transform.rotation;
			}
		}
		// Until the KickOff RPC arrives, this mode repeats each frame, moving the car again.
		if (isServer) {
			RpcSendGameState (GameState.KickOff);
		}
		m_countDownTime = 3.0f;



	}

	[ClientRpc]
	private void RpcSendGameState(GameState currentGameState)
	{
		// Runs on each client when the server broadcasts, so all clients switch mode together.
		gameState = currentGameState;
	}


	/// <summary>
	/// Called by GoalScript with the goal's colour; on non-server machines it does nothing, so each
	/// goal is counted once through the RPCs.
	/// </summary>
	public void setGoalCount(bool isBlue)
	{
		if (isServer) 
		{
			RpcSetGoalCount (isBlue);
			RpcResetBallPosition (new Vector3 (-300, 2, 0));
		}

	}

	[ClientRpc]
	private void RpcSetGoalCount(bool isBlue){

		// A ball in the blue goal scores for red, and the other way round.
		if(isBlue)
			goalCountRed = goalCountRed+1;
		else
			goalCountBlue = goalCountBlue+1;

		gameState = GameState.Goal;
	}

	[ClientRpc]
	private void RpcResetBallPosition(Vector3 pos){
		// The ball is found by tag on first use and cached.
		if (ballObject == null) {
			ballObject = GameObject.FindGameObjectWithTag ("Ball");
		}
		ballObject.GetComponent<Rigidbody> ().isKinematic = true;
		ballObject.transform.position = pos;
		ballObject.GetComponent<Rigidbody> ().isKinematic = false;
	}
}
