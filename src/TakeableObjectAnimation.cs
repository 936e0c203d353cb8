/*
 * Animates a collectible and handles its pickup. While active, it spins about m_vRotationAxe in
 * world space. Taken plays a sound for a rupee and reports the pickup to GameplayStatus with the
 * object's name. The state then moves to taken and, on the next frame, to disabled, which
 * deactivates the object. Taken does not check the state itself, so each call sends the message
 * again; CanTake is the check callers use first.
 */
using UnityEngine;


public class TakeableObjectAnimation : MonoBehaviour
{

	public enum TAKEABLEOBJECTSTATE
	{
		TO_ACTIVE = 0,
		TO_TAKEN,
		TO_DISABLED,
	};

	public enum TAKEABLETYPE
	{
		TT_RUPEE = 0,
		TT_POWERUP,
	};

	public float m_fMaxHeight = 10.0f;
	public float m_fMinHeight = 1.0f;
	public float m_fRotationSpeed = 1.0f;
	public float m_fUpDownSpeed = 1.0f;
	public Vector3 m_vRotationAxe = Vector3.up;
	public TAKEABLETYPE m_enType = TAKEABLETYPE.TT_POWERUP;

	protected Vector3 m_vCurrentPosition;
	protected float m_fAnimationTime = 2.0f;
	protected float m_fRaiseToSkySpeed = 8.0f;
	/// <summary>
	/// Defaults to TO_ACTIVE, the enum's zero value, so a new object starts spinning without setup.
	/// </summary>
	protected TAKEABLEOBJECTSTATE m_enCurrentState;
	protected float m_fTimeToReach;
	protected GameObject m_goProtagonist;
	protected GameObject m_goFaceAO;
	protected Vector3 m_vFaceAOPosition;
	protected Vector3 m_vFakeAOScale;
	protected bool m_bMessageSent;
	protected GameplayStatus m_cGameplayStatus;
	protected StateArgment m_sStateArgment = new StateArgment ();

	// Use this for initialization
	protected void Start ()
	{
		m_vCurrentPosition = transform.position;
		m_goProtagonist = GameObject.Find ("Protagonist");
		// Requires a child named fake_AO; its world position is stored here and pinned in Update.
		m_goFaceAO = transform.FindChild ("fake_AO").gameObject;
		m_vFaceAOPosition = m_goFaceAO.transform.position;
		m_vFakeAOScale = m_goFaceAO.transform.localScale;
		m_cGameplayStatus = GameObject.Find ("Level").GetComponent<GameplayStatus> ();
		m_sStateArgment.AddArgment (name);
	}

	// Update is called once per frame
	protected void Update ()
	{
		// Puts the child back at its stored world position every frame, so the parent's rotation
		// cannot move it.
		m_goFaceAO.transform.position = m_vFaceAOPosition;

		switch (m_enCurrentState)
		{
		case TAKEABLEOBJECTSTATE.TO_ACTIVE:
			transform.Rotate(m_vRotationAxe * Time.deltaTime * m_fRotationSpeed, Space.World);
			break;
		case TAKEABLEOBJECTSTATE.TO_TAKEN:
			// Disabling takes two frames after Taken: this frame sets TO_DISABLED, and the next
			// one deactivates the GameObject.
			m_enCurrentState = TAKEABLEOBJECTSTATE.TO_DISABLED;
			break;
		case TAKEABLEOBJECTSTATE.TO_DISABLED:
			// un power-up resta attivo, perché PowerUp ne conti la fine: si nasconde soltanto
			if (m_enType == TAKEABLETYPE.TT_POWERUP) foreach (Renderer r in GetComponentsInChildren<Renderer>()) r.enabled = false;
			else active = false;
			enabled = false;
			break;
		}

		m_vFakeAOScale.x = m_vCurrentPosition.y;
		m_vFakeAOScale.y = m_vCurrentPosition.y;
		m_vFakeAOScale.x *= 0.4f;
		m_vFakeAOScale.y *= 0.4f;
		m_goFaceAO.transform.localScale = m_vFakeAOScale;
	}

	public void Taken()
	{
		switch (m_enType)
		{
		case TAKEABLETYPE.TT_POWERUP:
			break;
		case TAKEABLETYPE.TT_RUPEE:
			MusicManager.PlayStaticSound (MusicManager.SOUNDEFFECTLIST.RUPEETAKEN);
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_RUPIETAKEN, m_sStateArgment);
			break;
		}
		m_fTimeToReach = Time.time + m_fAnimationTime;
		m_enCurrentState = TAKEABLEOBJECTSTATE.TO_TAKEN;
	}

	public bool CanTake()
	{
		if (m_enCurrentState == TAKEABLEOBJECTSTATE.TO_ACTIVE)
				return true;
		return false;
	}
}
