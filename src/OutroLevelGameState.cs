/*
 * Level-end cutscene driven frame by frame. InitState gathers the main camera, the EndPoint and
 * EndAnimationPoint markers and the protagonist. UpdateState first tilts the camera and eases it
 * toward a point 5 units below EndPoint, then walks the protagonist toward EndAnimationPoint. When
 * both phases are done it sets the ended flag and sends GPM_OUTROLEVELENDED to GameplayStatus
 * once.
 */
using UnityEngine;

public class OutroLevelGameState : IGameState
{
	// Variables
	private Vector3 m_vTarget;
	private Vector3 m_vCurrentCameraPosition;
	private Vector3 m_vEndAnimationPoint;
	private Vector3 m_vDirection;
	private Camera m_cMainCamera;
	private GameObject m_goProtagonist;
	private GameObject m_goProtagonistAn;
	private float m_fSpeed = 2.0f;
	private float m_fDistance = 3.5f;
	private float m_RotatioX;
	private bool m_bZooming;
	private bool m_bAnimation;
	private GameplayStatus m_cGameplayStatus;
	// Constructor
	public OutroLevelGameState()
	{
		m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_OUTROLEVEL;
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
	}
	public override void InitState(StateArgment iArgment)
	{
		Utils.Log("OutroLevelGameState::Init()");
		m_cMainCamera = Camera.main;
		m_vTarget = GameObject.Find("EndPoint").transform.position;
		m_vTarget.y -= 5.0f;
		m_vCurrentCameraPosition = Camera.main.transform.position;
		m_vEndAnimationPoint = GameObject.Find("EndAnimationPoint").transform.position;
		m_goProtagonist = GameObject.Find("Protagonist");
		// Flattened to the horizontal plane and normalized, so the walk moves at m_fSpeed with no
		// vertical drift.
		m_vDirection = m_vEndAnimationPoint - m_goProtagonist.transform.position;
		m_vDirection.y = 0;
		m_vDirection.Normalize();
		m_goProtagonistAn = m_goProtagonist.transform.Find("PALADINO").gameObject;
		m_RotatioX = m_cMainCamera.transform.eulerAngles.x;
		MusicManager.PlayStaticSound(MusicManager.SOUNDEFFECTLIST.LEVELENDED);
		BannerAdsManager.ShowBanner(true, false);
	}
	public override void UpdateState()
	{
		if(!m_bIsStatusEnded)
		{
			if(!m_bZooming)
			{
				m_goProtagonistAn.GetComponent<Animation>().CrossFade("idle_statico");
				// Pitch decreases by 9 degrees per second of frame time, accumulated from the
				// angle read at init.
				m_RotatioX -= Time.deltaTime * 9.0f;
				// A lerp factor of deltaTime*0.4 covers a fraction of the remaining gap each frame
				// (about 0.0067 at 60 fps), so the motion slows down and never quite arrives; the
				// distance test below is what ends this phase.
				m_vCurrentCameraPosition = Vector3.Lerp(m_vCurrentCameraPosition, m_vTarget, Time.deltaTime * 0.4f);
				m_cMainCamera.transform.eulerAngles = new Vector3(m_RotatioX, m_cMainCamera.transform.eulerAngles.y, m_cMainCamera.transform.eulerAngles.z);
				m_cMainCamera.transform.position = m_vCurrentCameraPosition;
				// Only the z gap is tested. The phase switches once the target is less than 3.5 ×
				// 1.3 = 4.55 units ahead in z, and a camera already past the target in z switches
				// at once.
				float fDistance = m_vTarget.z - m_vCurrentCameraPosition.z;
				if(fDistance < m_fDistance * 1.3f)
				{
					m_bZooming = true;
				}
			}
			else
			{
				if(!m_bAnimation)
				{
					// Steps 2 × deltaTime units per frame (about 0.033 at 60 fps) until within 1
					// unit of EndAnimationPoint, then switches to idle and marks the walk done.
					if(Vector3.Distance(m_goProtagonist.transform.position, m_vEndAnimationPoint) > 1.0f)
					{
						m_goProtagonist.transform.position += m_vDirection * m_fSpeed * Time.deltaTime;
						m_goProtagonist.transform.forward = m_vDirection;
						m_goProtagonistAn.GetComponent<Animation>().CrossFade("sneak");
					}
					else
					{
						m_goProtagonistAn.GetComponent<Animation>().CrossFade("idle_statico");
						m_bAnimation = true;
					}
				}
			}
			// Tested after the phase branches, so the message goes out on the frame the walk
			// finishes. Setting m_bIsStatusEnded first stops later frames from sending it again.
			if(m_bAnimation && m_bZooming)
			{
				m_bIsStatusEnded = true;
				m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_OUTROLEVELENDED, null);
			}
		}
	}
	public override void UpdateGUIState()
	{
	}
	public override void DeInitState()
	{
		BannerAdsManager.ShowBanner(false, false);
		Utils.Log("OutroLevelGameState::DeInit()");
	}
}
