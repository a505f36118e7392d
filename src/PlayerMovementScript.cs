using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives a car from its inputs. The human car (tagged Player; online only the local player's) takes
/// them from the scene's MovementController each frame, bots set them through the setters.
/// </summary>
public class PlayerMovementScript : MonoBehaviour {

	public string playerName;
	public Text boostText;

	public float m_driveSpeed = 20f;
	public float m_boostSpeed = 35f;
	public float m_turnSpeed = 90f; // degrees per second at full horizontal input
	public float m_boostUsage = 30f; // boost used per second
	public float m_jumpSpeed = 8f;
	public float m_kickTime = 0.5f;
	private float m_maxBoost = 100f;

	private Rigidbody m_rb;
	private MovementController m_controller;
	private bool m_isDriveForward;
	private bool m_isDriveBackward;
	private bool m_isBoost;
	private bool m_isJump;
	private bool m_isGroundKick;
	private float m_horizontalValue;
	private bool m_isGroundedFront;
	private bool m_isGroundedRear;
	private float m_boostValue = 100f;
	private float m_kickEndTime;

	void Start () {
		m_rb = GetComponent<Rigidbody> ();
		PlayerNetController net = GetComponent<PlayerNetController> ();
		if (gameObject.tag == "Player" && (net == null || net.isLocalPlayer)) {
			m_controller = GameObject.Find ("Controls").GetComponent<MovementController> ();
		}
	}

	void Update () {
		if (m_controller != null) {
			m_isDriveForward = m_controller.getDriveForwardInput ();
			m_isDriveBackward = m_controller.getDriveBackwardInput ();
			m_isBoost = m_controller.getBoostInput ();
			m_isJump = m_controller.getJumpInput ();
			m_isGroundKick = m_controller.getGroundKickInput ();
			m_horizontalValue = m_controller.getHorizontalInputValue ();
		}
		if (boostText != null) {
			boostText.text = "" + Mathf.Round (m_boostValue);
		}
	}

	void FixedUpdate () {
		if (m_rb.isKinematic) {
			return;
		}
		transform.Rotate (Vector3.up, m_horizontalValue * m_turnSpeed * Time.deltaTime);

		float speed = 0f;
		if (m_isDriveForward) {
			speed = m_driveSpeed;
		} else if (m_isDriveBackward) {
			speed = -m_driveSpeed;
		}
		if (m_isBoost && m_boostValue > 0f) {
			speed = m_boostSpeed;
			m_boostValue = Mathf.Max (0f, m_boostValue - m_boostUsage * Time.deltaTime);
		}
		// The wheels hold the car to its heading, so the ground speed is set along forward; the
		// upward speed is left to jumps and gravity.
		Vector3 drive = transform.forward * speed;
		float upSpeed = m_rb.velocity.y;
		if (m_isJump && (m_isGroundedFront || m_isGroundedRear)) {
			upSpeed = m_jumpSpeed;
		}
		m_rb.velocity = new Vector3 (drive.x, upSpeed, drive.z);

		if (m_isGroundKick && !getKicking ()) {
			m_kickEndTime = Time.time + m_kickTime;
		}
	}

	/// <summary>
	/// Driving through a boost pad's pickup refills boost and takes the pickup away until its
	/// ItemScript brings it back.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		ItemScript item = other.GetComponentInParent<ItemScript> ();
		if (item != null && item.m_pickupChild == other.gameObject) {
			m_boostValue = m_maxBoost;
			other.gameObject.SetActive (false);
		}
	}

	public string getPlayerName () {
		if (!string.IsNullOrEmpty (playerName)) {
			return playerName;
		}
		return PlayerPrefs.GetString ("name", string.Empty);
	}

	public bool getKicking () {
		return Time.time < m_kickEndTime;
	}

	public float getTurnValue () {
		return m_horizontalValue;
	}

	public void setBoostValue (float boostValue) {
		m_boostValue = boostValue;
	}

	public void setboostDisplayFull () {
		if (boostText != null) {
			boostText.text = "" + m_maxBoost;
		}
	}

	public void setGroundedFront (bool isGrounded) {
		m_isGroundedFront = isGrounded;
	}

	public void setGroundedRear (bool isGrounded) {
		m_isGroundedRear = isGrounded;
	}

	public void setDriveForward (bool isDriveForward) {
		m_isDriveForward = isDriveForward;
	}

	public void setBoostInput (bool isBoost) {
		m_isBoost = isBoost;
	}

	public void setJumpInput (bool isJump) {
		m_isJump = isJump;
	}

	public void setGroundKickInput (bool isGroundKick) {
		m_isGroundKick = isGroundKick;
	}

	public void setHorizontalInput (float horizontalValue) {
		m_horizontalValue = horizontalValue;
	}
}
