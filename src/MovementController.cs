using UnityEngine;

/// <summary>
/// Holds the current input state; callers set it and the movement code reads it.
/// </summary>
public class MovementController : MonoBehaviour {
	private bool m_isDriveForwardInput;//when true player drive forward
	private bool m_isDriveBackwardInput;//when true player drive backward
	private bool m_isJumpInput;//when true player jump
	private bool m_isBoostInput;//when true player wants to accelerate
	private bool m_isGroundKickInput;//when true player performs a groundkick
	/// <summary>
	/// Read as given; no clamping is done here.
	/// </summary>
	private float m_horizontalInputValue;//given by physical controller, e.g. stick

	//functions to manipulate variables
	public void setPlayerDriveForwardInput(bool isDriveInput)
	{
		m_isDriveForwardInput = isDriveInput;
	}

	public void setPlayerDriveBackwardInput(bool isDriveInput)
	{
		m_isDriveBackwardInput = isDriveInput;
	}

	public void setPlayerBoostInput(bool isBoostInput)
	{
		m_isBoostInput = isBoostInput;
	}

	public void setPlayerHorizontalInput(float horizontalValue)
	{
		m_horizontalInputValue = horizontalValue;
	}

	public void setPlayerJumpInput(bool isJumpInput)
	{
		m_isJumpInput = isJumpInput;
	}

	public void setPlayerGroundKickInput(bool isGroundKickInput)
	{
		m_isGroundKickInput = isGroundKickInput;
	}


	public bool getDriveForwardInput()
	{
		return m_isDriveForwardInput;
	}

	public bool getDriveBackwardInput()
	{
		return m_isDriveBackwardInput;
	}

	public bool getJumpInput()
	{
		return m_isJumpInput;
	}

	public bool getBoostInput()
	{
		return m_isBoostInput;
	}

	public bool getGroundKickInput()
	{
		return m_isGroundKickInput;
	}

	public float getHorizontalInputValue()
	{
		return m_horizontalInputValue;
	}
}
