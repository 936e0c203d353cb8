/*
 * Plays a scripted door-opening sequence. The action button sinks 0.2 units and its gradient child
 * is hidden. The camera then moves in front of each door, the door slides down 3.5 units, and the
 * camera returns to where it started. When the sequence finishes, a flag is set and the next
 * update sends GPM_OPENDOORPRESENTATIONOVER. The level timer is stopped in InitState and resumed
 * in DeInitState.
 */
using UnityEngine;
using System.Collections;

public class DoorOpenGameState : IGameState {
	
	enum State
	{
		BUTTON_ANIMATION,
		DOOR,
		DOOR_ANIMATION,
		RETURNING,
		ENDING
	}
	
	private GameplayStatus m_cGameplayStatus;
	
	private Camera m_cMainCamera;
	private Vector3 m_vCurrentCameraPosition;
	private Vector3 m_vStartingCameraPosition;
	
	private ArrayList m_aGameObjects = new ArrayList();
	
	private float m_fDoorFinalY;
	private float m_fZgap = 6.0f;
	private float m_fDoorGap = 3.5f;
	private float m_fActionButtonFinalY;
	
	/// <summary>
	/// A single phase is shared by every door in the list, so all doors in one foreach pass are
	/// handled in whatever phase is current, including one that changed earlier in the same pass.
	/// </summary>
	private State m_state;
	private string m_sActioButtonName = "ActionButton";
	private GameObject m_goActionButton;
	
	public DoorOpenGameState()
	{
		m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_OPENDOORPRESENTATION;
	}
	
	public override void InitState(StateArgment iArgment)
	{
		Utils.Log("DoorOpenGameState::Init()");
		
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
		
		m_cMainCamera = Camera.main;
		m_vStartingCameraPosition = m_cMainCamera.transform.position;
		m_vCurrentCameraPosition = m_cMainCamera.transform.position;
		m_state = State.BUTTON_ANIMATION;
		
		m_aGameObjects.Clear();
		// A name containing "ActionButton" selects the button (the last match wins). Every other
		// name is looked up and added as a door.
		foreach(string sGo in iArgment.Argments)
		{
			if(sGo.Contains(m_sActioButtonName))
			{
				m_goActionButton = GameObject.Find(sGo);	
				continue;
			}
			
			m_aGameObjects.Add(GameObject.Find(sGo));
		}
		
		// Requires an action button name among the arguments. The button's target is 0.2 units
		// below where it started.
		m_fActionButtonFinalY = m_goActionButton.transform.position.y - 0.2f;
		
		// Reset on every InitState so a reused instance starts the sequence again.
		m_bIsStatusEnded = false;
		
		// Paused for the whole presentation; DeInitState calls run() to resume it.
		m_cGameplayStatus.m_guiTimer.stop();

		MusicManager.PlayStaticSound(MusicManager.SOUNDEFFECTLIST.DOOROPEN);
	}
	
	public override void UpdateState ()
	{
		if(m_bIsStatusEnded)
		{
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_OPENDOORPRESENTATIONOVER, null);
			return;
		}
		
		float fDistance, fDoorDistance, fCameraDistance;
		
		// The state machine only advances inside this loop, so at least one door object must have
		// been collected.
		foreach(GameObject goDoor in m_aGameObjects)			
		{
			switch (m_state)
			{
				case State.BUTTON_ANIMATION:
				
					float fNewActionButtonY = Mathf.Lerp(m_goActionButton.transform.position.y, m_fActionButtonFinalY, Time.deltaTime * 1.5f);
					m_goActionButton.transform.position = new Vector3( m_goActionButton.transform.position.x ,fNewActionButtonY, m_goActionButton.transform.position.z);
					
					// The button phase ends once the button is within 0.05 units of its target.
					if(Mathf.Abs(fNewActionButtonY - m_fActionButtonFinalY) < 0.05f)
					{
						m_goActionButton.transform.FindChild("gradiente_pulsante_porta").gameObject.SetActive(false);
						m_state = State.DOOR;
					}
					break;
				case State.DOOR:					
					// Only x and z move; y keeps the value captured at InitState. The target
					// stands 6 units in front of the door along z.
					m_vCurrentCameraPosition.x = Mathf.Lerp(m_cMainCamera.transform.position.x, goDoor.transform.position.x, Time.deltaTime);
			        m_vCurrentCameraPosition.z = Mathf.Lerp(m_cMainCamera.transform.position.z, goDoor.transform.position.z - m_fZgap, Time.deltaTime);
					m_cMainCamera.transform.position = m_vCurrentCameraPosition;
				
					// Distance in the x/z plane to that target. The door phase starts once it is
					// under 1 unit.
					fDistance = Mathf.Sqrt(	(m_vCurrentCameraPosition.x-goDoor.transform.position.x)*(m_vCurrentCameraPosition.x-goDoor.transform.position.x) + 
								(m_vCurrentCameraPosition.z-(goDoor.transform.position.z-m_fZgap))*(m_vCurrentCameraPosition.z-(goDoor.transform.position.z-m_fZgap)));

			
					if(fDistance < 1.0f)
					{
						m_state = State.DOOR_ANIMATION;
						// Fixed once, when the phase switches. Example: a door at y 2 gets a
						// target of -1.5.
						m_fDoorFinalY = goDoor.transform.position.y-m_fDoorGap;
					}
					break;
				case State.DOOR_ANIMATION:
				
					float fNewDoorY = Mathf.Lerp(goDoor.transform.position.y, m_fDoorFinalY, Time.deltaTime*3);
					goDoor.transform.position = new Vector3( goDoor.transform.position.x ,fNewDoorY, goDoor.transform.position.z);
					
					fDoorDistance = Mathf.Abs(fNewDoorY - m_fDoorFinalY);
					if(fDoorDistance < 0.1f)
					{
						m_state = State.RETURNING;
					}
					break;
				case State.RETURNING:
				
					// Twice the door-approach factor, so the return takes about half as long.
					m_vCurrentCameraPosition.x = Mathf.Lerp(m_cMainCamera.transform.position.x, m_vStartingCameraPosition.x, Time.deltaTime * 2.0f);
			        m_vCurrentCameraPosition.z = Mathf.Lerp(m_cMainCamera.transform.position.z, m_vStartingCameraPosition.z, Time.deltaTime * 2.0f);
					m_cMainCamera.transform.position = m_vCurrentCameraPosition;
				
					fCameraDistance = Mathf.Sqrt((m_vCurrentCameraPosition.x - m_vStartingCameraPosition.x) * (m_vCurrentCameraPosition.x - m_vStartingCameraPosition.x) + 
												(m_vCurrentCameraPosition.z - m_vStartingCameraPosition.z) * (m_vCurrentCameraPosition.z - m_vStartingCameraPosition.z));
					if(fCameraDistance < 0.05f)
					{
						m_state = State.ENDING;
					}
					break;
				case State.ENDING:
					// Acted on at the top of the next UpdateState, which then sends the end
					// message on every call until the state changes.
					m_bIsStatusEnded = true;
					break;
			}
		}
	}
	
	public override void UpdateGUIState ()
	{
	}
	
	public override void DeInitState ()
	{
		m_cGameplayStatus.m_guiTimer.run();
		Utils.Log("DoorOpenGameState::DeInit()");
	}
}
