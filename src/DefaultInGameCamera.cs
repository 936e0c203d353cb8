/*
 * Drives a follow camera that trails a target, changes its tilt and distance from the left stick's
 * vertical input, and shifts to look ahead with the right stick. Start calls Register and finds
 * the CameraLimit object and the protagonist's AnalogControl. While the camera is active, Update
 * rebuilds its position and rotation from the public tuning fields on every frame. checkRotation
 * and CheckLookAround run after the transform is set, so their changes to m_RotatioX, m_Distance
 * and the look offset show up one frame later. Gameplay messages switch the camera on and off
 * around presentations, alarms, doors and level completion.
 */
using UnityEngine;
using System.Xml.Serialization;

public class DefaultInGameCamera : ISubjectObserver {

	//----------------------------[ Constructors ]-------------------------------//

	//----------------------------[ Member Variables ]-----------------------------//

	public float m_Distance = 5.0f;
	public GameObject m_Target;
	public float m_StartingX = 5.0f;
	public float m_StartingY = 12.0f;
	public float m_StartingZ = -3.0f;
	public float m_RotatioX = 45.0f;
	public float m_RotatioY = 0.0f;
	public float m_RotatioZ = 0.0f;
	public float m_SpeedRotation = 20.0f;
	public float m_SpeedTranslation = 2.0f;
	public float m_UpperLimit = -30.0f;
	public float m_BottomLimit = 30.0f;
	public float m_fLookDistance = 3.0f;
	/// <summary>
	/// Look-ahead offset written by CheckLookAround. Only its x and z change, so it never moves the
	/// camera vertically.
	/// </summary>
	private Vector3 m_v3TranslationPos = new Vector3(0f, 0f, 0f);
	private Vector3 m_v3PositionToLook = new Vector3(0f, 0f, 0f);

	private GameObject m_Limit;
	private AnalogControl m_cAnalogControl;
	private Vector3 m_v3CameraRotation;
	private Vector3 m_Position;
	private Vector3 m_vOriginalPosition;
	private Vector3 m_vOriginalRotation;

	// Is this camera active???
	private bool m_bIsActive;

	//----------------------------[ Member Properties ]-----------------------------//

	public Vector3 OriginalPosition {
		// Reads the target's current x and z, giving x = target.x and z = target.z - m_Distance,
		// with y taken from m_StartingY. It also overwrites the field that Start filled.
		get {
			m_vOriginalPosition.x = m_StartingX;
			m_vOriginalPosition.y = m_StartingY;
			m_vOriginalPosition.z = m_StartingZ;

			m_vOriginalPosition.x = m_Target.transform.position.x;
			m_vOriginalPosition.z = m_Target.transform.position.z - m_Distance;

			return m_vOriginalPosition;
		}
	}

	public Vector3 OriginalRotation {
		get {
			return m_vOriginalRotation;
		}
	}

	public bool IsActive {
		get {
			return m_bIsActive;
		}
		// Setting either value resets the working position and applies the tuned rotation
		// immediately instead of waiting for Update.
		set {
			m_bIsActive = value;

			m_Position.x = m_StartingX;
			m_Position.y = m_StartingY;
			m_Position.z = m_StartingZ;

			m_v3CameraRotation.x = m_RotatioX;
			m_v3CameraRotation.y = m_RotatioY;
			m_v3CameraRotation.z = m_RotatioZ;

			this.transform.eulerAngles = m_v3CameraRotation;
		}
	}

	//----------------------------[ Member Functions ]-----------------------------//

	// Use this for initialization
	void Start() {
		Register();

		m_vOriginalPosition = new Vector3(m_StartingX, m_StartingY, m_StartingZ);
		m_vOriginalRotation = new Vector3(m_RotatioX, m_RotatioY, m_RotatioZ);
		m_v3CameraRotation = m_vOriginalRotation;
		m_Limit = GameObject.Find("CameraLimit");
		m_cAnalogControl = GameObject.Find("Protagonist").GetComponent<AnalogControl>();
	}

	void Update() {
		if (m_bIsActive) {

			m_Position.x = m_StartingX;
			m_Position.y = m_StartingY;
			m_Position.z = m_StartingZ;

			m_v3CameraRotation.x = m_RotatioX;
			m_v3CameraRotation.y = m_RotatioY;
			m_v3CameraRotation.z = m_RotatioZ;

			this.transform.eulerAngles = m_v3CameraRotation;

			// Example: a target at (4, 0, 10) with m_Distance 6.5 and the default m_StartingY
			// gives (4, 12, 3.5) before the look offset is added.
			m_Position.z = m_Target.transform.position.z - m_Distance;
			m_Position.x = m_Target.transform.position.x;

			m_Position += m_v3TranslationPos;

			// Clamps z so the camera never goes below the CameraLimit object's z, even when the
			// target or the look offset would take it there.
			if (m_Position.z < m_Limit.transform.position.z) {
				m_Position.z = m_Limit.transform.position.z;
			}

			this.transform.position = m_Position;

			checkRotation();
			CheckLookAround();
		}
	}
	

	private void CheckLookAround() {
		// A gamepad uses the raw stick value, so half tilt gives half the look distance: (0.5, -1)
		// with m_fLookDistance 3 gives offset x 1.5 and z -3. Other controllers use the normalized
		// direction.
		if (StaticGameSettings.ControllerType == IGameController.CONTROLLERTYPE.CT_GAMEPADCONTROLLER) {
			if (m_cAnalogControl.RightAnalogControlStatus != IGameController.ANALOGCONTROLSTATUS.ASS_NONE) {
				// A component that is exactly 0 matches neither branch and keeps its previous
				// offset; only ASS_NONE resets both.
				if (m_cAnalogControl.RightAnalogControlDirection.y > 0) {
					m_v3TranslationPos.z = m_cAnalogControl.RightAnalogControlDirection.y * m_fLookDistance;
				}
				else if (m_cAnalogControl.RightAnalogControlDirection.y < 0) {
					m_v3TranslationPos.z = m_cAnalogControl.RightAnalogControlDirection.y * m_fLookDistance;
				}
				
				if (m_cAnalogControl.RightAnalogControlDirection.x > 0) {
					m_v3TranslationPos.x = m_cAnalogControl.RightAnalogControlDirection.x * m_fLookDistance;
				}
				else if (m_cAnalogControl.RightAnalogControlDirection.x < 0) {
					m_v3TranslationPos.x = m_cAnalogControl.RightAnalogControlDirection.x * m_fLookDistance;
				}
			}
			else
			{
				m_v3TranslationPos.x = 0f;
				m_v3TranslationPos.z = 0f;
			}
		}
		else
		{
			if (m_cAnalogControl.RightAnalogControlStatus != IGameController.ANALOGCONTROLSTATUS.ASS_NONE) {
				if (m_cAnalogControl.RightAnalogControlDirection.y > 0) {
					m_v3TranslationPos.z = m_cAnalogControl.RightAnalogControlDirectionNormalized.y * m_fLookDistance;
				}
				else if (m_cAnalogControl.RightAnalogControlDirection.y < 0) {
					m_v3TranslationPos.z = m_cAnalogControl.RightAnalogControlDirectionNormalized.y * m_fLookDistance;
				}
				
				if (m_cAnalogControl.RightAnalogControlDirection.x > 0) {
					m_v3TranslationPos.x = m_cAnalogControl.RightAnalogControlDirectionNormalized.x * m_fLookDistance;
				}
				else if (m_cAnalogControl.RightAnalogControlDirection.x < 0) {
					m_v3TranslationPos.x = m_cAnalogControl.RightAnalogControlDirectionNormalized.x * m_fLookDistance;
				}
			}
			else
			{
				m_v3TranslationPos.x = 0f;
				m_v3TranslationPos.z = 0f;
			}
		}
	}
	
	/// <summary>
	/// Steps tilt and distance at a deltaTime-scaled speed. A left-stick y below 0 lowers them
	/// toward 50 and 6; any other input raises them toward 60 and 6.5. Because the check runs
	/// before the step, a value can pass its bound by one step, which is 0.4 at 20 per second with
	/// 0.02 s frames.
	/// </summary>
	void checkRotation() {
		if (m_cAnalogControl.LeftAnalogControlDirection.y < 0 ) {
			if (m_RotatioX > 50) {
				m_RotatioX -= Time.deltaTime * m_SpeedRotation;
			}

			if (m_Distance > 6) {
				m_Distance -= Time.deltaTime * m_SpeedTranslation;
			}

		} else {
			if (m_RotatioX < 60) {
				m_RotatioX += Time.deltaTime * m_SpeedRotation;
			}

			if (m_Distance < 6.5f) {
				m_Distance += Time.deltaTime * m_SpeedTranslation;
			}
		}
	}

	//----------------------------[ Notificatio Handlers ]-----------------------------//
	
	public override void SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
	{
		switch(iGameplayMessage)
        {
			// This path sets m_bIsActive directly and does not go through IsActive's setter, so
			// m_v3CameraRotation is refreshed only by the next Update.
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION:
            m_cAnalogControl = GameObject.Find("Protagonist").GetComponent<AnalogControl>();
			m_Position = new Vector3(m_StartingX, m_StartingY, m_StartingZ);
			this.transform.eulerAngles = new Vector3(m_RotatioX, m_RotatioY, m_RotatioZ);
			m_bIsActive = true;
			
			break;

			// Alarm, door and level-completion messages only stop tracking; the transform keeps
			// its last pose until a message re-enables it.
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ALLARM:
			m_bIsActive = false;

			break;
			
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDALLARMPRESENTATION:
			m_bIsActive = true;
			
			break;

			case GameplayStatus.GAMEPLAYMESSAGES.GPM_OPENDOORPRESENTATIONOVER:
			m_bIsActive = true;

			break;

			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ACTIONBUTTONPRESSED_OPENDOOR:
			m_bIsActive = false;

			break;

			case GameplayStatus.GAMEPLAYMESSAGES.GPM_LEVELCOMPLETED:
			m_bIsActive = false;
			
			break;

			default:
			break;
		}
	}
}
