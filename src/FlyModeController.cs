/*
 * Runs a ring-flying mode. Each caught ring adds 50 XP and spawns the next ring 120 units further
 * along z, at a random x and y inside ranges that widen every five rings. Falling below y -30
 * resets the run: the player returns to the spawn point, all rings are replaced by one starting
 * ring, and any new best is saved. The run's XP is also added to the stored total. Ring objects
 * call catchRing when something enters them.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyModeController : MonoBehaviour {

	public GameObject player;
	public GameObject playerSpawn;
	public GameObject ring;
	public Text xpPointsText;
	public Text xpRecordText;
	public Text stageText;
	private float ringX;
	private float ringY;
	private float ringZ;
	private float ringXmin = -310f;
	private float ringXmax = -290f;
	/// <summary>
	/// Starts at 0, the same value the reset uses.
	/// </summary>
	private float ringYmin;
	private float ringYmax = 30f;
	private int xpPoints;
	private int xpRecord;
	private int stageValue;
	private int realStage = 1;
	private GameObject[] rings;


	void Start () {
		xpRecord = PlayerPrefs.GetInt ("FlyRecord", 0);
		xpRecordText.text = "BEST  "+ xpRecord;
		player.GetComponent<Rigidbody>().isKinematic = false;
	}
	
	void Update () {
		if (player.transform.position.y < -30f) {
			player.transform.position = playerSpawn.transform.position;
			player.transform.rotation = playerSpawn.transform.rotation;
			player.GetComponent<Rigidbody>().velocity = Vector3.zero;
			destroyAllRings ();

			if (xpPoints > xpRecord) {
				xpRecord = xpPoints;
				xpRecordText.text = "BEST  "+ xpRecord;
				PlayerPrefs.SetInt ("FlyRecord", xpRecord);
			}
			int loadedXP = PlayerPrefs.GetInt ("xp", 0);
			loadedXP += xpPoints;
			PlayerPrefs.SetInt ("xp", loadedXP);
	
			// After the reset the next ring spawns at z 120, one step past the starting ring at z
			// 0.
			ringZ = 0f;
			xpPoints = 0;
			xpPointsText.text = "XP  "+ xpPoints;

			stageValue = 0;
			realStage = 1;
			stageText.text = "STAGE  "+ realStage;
			ringXmin = -310;
			ringXmax = -290;
			ringYmin = 0f;
			ringYmax = 30f;
		}

		updateStage ();
	}

	public void catchRing(){
		ringX = Random.Range (ringXmin, ringXmax);
		ringY = Random.Range (ringYmin, ringYmax);
		ringZ = ringZ + 120;
		stageValue ++;
		Instantiate (ring, new Vector3 (ringX, ringY, ringZ), Quaternion.identity);
		xpPoints = xpPoints + 50;
		xpPointsText.text = "XP  "+ xpPoints;
	}

	private void destroyAllRings(){
		rings = GameObject.FindGameObjectsWithTag ("Ring");
		foreach (GameObject existingRing in rings){
			Destroy (existingRing);
		}
		Instantiate (ring, new Vector3 (-300f, 10f, 0f), Quaternion.identity);
	}

	private void updateStage(){
		// Each stage widens both ranges by one at each end. For example, the x range of -310 to
		// -290 in stage 1 becomes -311 to -289 in stage 2.
		if (stageValue >= 5) {
			ringXmin--;
			ringYmin--;
			ringXmax++;
			ringYmax++;
			stageValue = 0;
			realStage++;
			stageText.text = "STAGE  "+ realStage;
		}
	}
}
