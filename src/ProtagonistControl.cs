/*
 * Reads the left virtual stick each frame and turns its offset into a horizontal direction. Parts
 * of that direction that run into walls tagged level_wall are stopped, and the hero is moved and
 * turned by what is left. The stick status picks the pace and is reported to ProtagonistState,
 * whose CanChangeState gates the whole update. The position lives in m_v3CurrentPos and overwrites
 * the transform every frame, so outside moves must go through CurrentPosition.
 */
using UnityEngine;

public class ProtagonistControl : MonoBehaviour
{
	#region ENUMERATORI
	///<summary>
	///stato della velocita' del personaggio
	///</summary>
	public enum SPEEDSTATUS
	{
		SS_BONUS,
		SS_MALUS,
		SS_NORMAL
	}
	#endregion ENUMERATORI
	
	#region VARIABILI PRIVATE
	private Vector3 m_vRayDirection;
	/// <summary>
	/// Only x and z are ever written, so y stays 0 and the hero moves and turns in the horizontal
	/// plane.
	/// </summary>
	private Vector3 m_vDirection = new Vector3(0,0,0);
	private Vector3 m_v3CurrentPos = new Vector3(0,0,0);
	
	/// <summary>
	/// Applied once per frame after the direction is rebuilt from the stick, so it does not pile
	/// up: a full push runs at 6 * 0.9 = 5.4 units per second.
	/// </summary>
	private float m_fDamping = 0.9f;
	private float m_fSpeed = 3.0f;
	
	///<summary>
	///velocita' durante la corsa del giocatore
	///</summary>
	private float m_fSpeedRun = 6.0f;
	
	///<summary>
	///velocita' durante la camminata lenta del giocatore
	///</summary>
	private float m_fSpeedSneak = 1.8f;
	
	private float m_fDistanceFromWall = 1.0f;
	
	
	private AnalogControl m_cAnalogControl;
	
	private ProtagonistState m_cProtagonistState;
	
	private Vector3 m_vForward;
	
	///<summary>
	///moltiplicatore da applicare alla velocita'
	///</summary>
	private float m_fSpeedPowerUp = 1.5f;
	private float m_fSpeedRunNormal = 1.0f;
	private float m_fSpeedMoltiplicator = 1.0f;
	
	private RaycastHit m_rhRaycastHit;
	#endregion VARIABILI PRIVATE
	
	
	#region VARIABILI PUBBLICHE
	private bool m_bCanAttack = true;
	
	public bool CanAttack
	{
		get{return m_bCanAttack;}
		set{m_bCanAttack = value;}
	}
	
	public Vector3 CurrentPosition
	{
		set{m_v3CurrentPos = value;}
	}
	
	///<summary>
	///ottiene la velocita' corrente del personaggio
	///</summary>
	public float CurrentSpeed
	{
		get
		{
			// This is the squared length of the damped direction, not a pace: 0.81 for any full
			// push and 0 when standing.
			return m_vDirection.sqrMagnitude;
		}
	}
	#endregion VARIABILI PUBBLICHE
	
	
	
	
	#region FUNZIONI
	
	// Use this for initialization
	void Start () 
	{
		m_v3CurrentPos = transform.position;
		m_cProtagonistState = GameObject.Find("Protagonist").GetComponent<ProtagonistState>();
		m_vRayDirection = transform.forward - transform.up;
		m_vRayDirection.Normalize();
		m_cAnalogControl = GameObject.Find("Protagonist").GetComponent<AnalogControl>();
	}
	
	void Update ()
	{
		// While ProtagonistState refuses a state change, no input is read and the hero neither
		// moves nor turns.
		if(m_cProtagonistState.CanChangeState)
		{
			PerformDirection();
			PerformButtonPressed();
			m_vDirection *= m_fDamping;
			m_v3CurrentPos += m_vDirection * m_fSpeed * Time.deltaTime;
			transform.position = m_v3CurrentPos;
			m_vForward =   transform.forward;
			m_vForward.x = Mathf.Lerp(m_vForward.x, m_vDirection.x, Time.deltaTime*30.2f);
			m_vForward.z = Mathf.Lerp(m_vForward.z, m_vDirection.z, Time.deltaTime*30.2f);
			
			// Turning is skipped when the direction is zero, so standing keeps the last facing.
			if(m_vDirection.x != 0 || m_vDirection.z != 0)
			transform.forward = m_vDirection;
		
		}
	}
	
	
	///<summary>
	///adjust the current direction
	///</summary>
	private void AdjustDirection()
	{
		// Each axis casts one ray from the box collider's centre toward the side its component
		// points, up to m_fDistanceFromWall. Only a nearest hit tagged level_wall zeroes that
		// component, and a zero component takes the else branch harmlessly. The rest is not
		// renormalized, so (0.707, 0, 0.707) against a wall on the right becomes (0, 0, 0.707) and
		// slides at about 71% pace.
		if(m_vDirection.x > 0)
		{
			if(Physics.Raycast(GetComponent<BoxCollider>().bounds.center, Vector3.right, out m_rhRaycastHit, m_fDistanceFromWall))
			{
				if(string.Compare(m_rhRaycastHit.collider.tag,"level_wall") == 0)
				m_vDirection.x = 0; 
			}
		}
		else
		{
			if(Physics.Raycast(GetComponent<BoxCollider>().bounds.center, Vector3.left, out m_rhRaycastHit, m_fDistanceFromWall))
			{
				if(string.Compare(m_rhRaycastHit.collider.tag,"level_wall") == 0)
				m_vDirection.x = 0; 
			}		
		}
		if(m_vDirection.z > 0)
		{
			if(Physics.Raycast(GetComponent<BoxCollider>().bounds.center, Vector3.forward, out m_rhRaycastHit, m_fDistanceFromWall))
			{
				if(string.Compare(m_rhRaycastHit.collider.tag,"level_wall") == 0)
				m_vDirection.z = 0; 
			}
		}
		else
		{
			if(Physics.Raycast(GetComponent<BoxCollider>().bounds.center, Vector3.back, out m_rhRaycastHit, m_fDistanceFromWall))
			{
				if(string.Compare(m_rhRaycastHit.collider.tag,"level_wall") == 0)
				m_vDirection.z = 0; 
			}		
		}
	}
	
	///<summary>
	///perform the direction
	///</summary>
	private void PerformDirection()
	{
		m_vDirection.x = m_cAnalogControl.LeftAnalogControlDirection.x;
		// Stick y grows downward on screen, so pushing up gives a negative y, which is negated to
		// a positive z, forward in world space.
		m_vDirection.z = -m_cAnalogControl.LeftAnalogControlDirection.y;
		m_vDirection.Normalize();
		
		AdjustDirection();
		
		// Branches are tested in order, so the A key counts only when the stick is neither
		// inclined nor over-inclined.
		if(m_cAnalogControl.LeftAnalogControlStatus == IGameController.ANALOGCONTROLSTATUS.ASS_OVERINCLINED)
		{
			m_fSpeed = m_fSpeedRun * m_fSpeedMoltiplicator;
			m_cProtagonistState.SendProtagonistStateMessage(ProtagonistState.MESSAGE_TYPE.MT_ACTIONBUTTONPRESSED, ProtagonistState.ACTIONTYPE.AT_RUN);
		}
		else if(m_cAnalogControl.LeftAnalogControlStatus == IGameController.ANALOGCONTROLSTATUS.ASS_INCLINED)
		{
			m_fSpeed = m_fSpeedSneak * m_fSpeedMoltiplicator;
			m_cProtagonistState.SendProtagonistStateMessage(ProtagonistState.MESSAGE_TYPE.MT_ACTIONBUTTONPRESSED, ProtagonistState.ACTIONTYPE.AT_SNEAK);
		}
		else if((m_cAnalogControl.LeftAnalogControlStatus == IGameController.ANALOGCONTROLSTATUS.ASS_BUTTONPRESSED || Input.GetKeyDown(KeyCode.A)) && m_bCanAttack)
		{
			m_fSpeed = m_fSpeedSneak * m_fSpeedMoltiplicator;
			m_cProtagonistState.SendProtagonistStateMessage(ProtagonistState.MESSAGE_TYPE.MT_ACTIONBUTTONPRESSED, ProtagonistState.ACTIONTYPE.AT_ATTACK);
		}
		else if(m_cAnalogControl.LeftAnalogControlStatus == IGameController.ANALOGCONTROLSTATUS.ASS_NONE)
		{
			m_cProtagonistState.SendProtagonistStateMessage(ProtagonistState.MESSAGE_TYPE.MT_ACTIONBUTTONPRESSED , ProtagonistState.ACTIONTYPE.AT_STAY);
			m_fSpeed = 0.0f;
		}
		
		
	}
	///<summary>
	///perfom the button pressed
	///</summary>
	private void PerformButtonPressed()
	{
	}
	
	///<summary>
	///incrementa la velocita' del corridore
	///</summary>
	///<param name="iSpeedPerc">"percentuale" di invremento della velocita'</param>
	public void AddSpeedPerc(float iSpeedPerc)
	{
		// attiva la modalita' "enhanced" della velocita' corsa e cammino veloce
		m_fSpeedRun 	+= (iSpeedPerc/100.0f)*m_fSpeedRun;
		// Both paces grow by a share of their current value, so bonuses compound: run 6 with 50
		// gives 9, then 13.5.
		m_fSpeedSneak 	+= (iSpeedPerc/100.0f)*m_fSpeedSneak;
		
	}
	
	///<summary>
	///setta la velocita' normale, disattivando la modalita' "NORMAL"
	///</summary>
	public  void SetSpeedNormal()
	{
		m_fSpeedRun 	= 6.0f;
		m_fSpeedSneak 	= 1.8f;
	}
	
	#endregion FUNZIONI

}
