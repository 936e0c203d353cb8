/*
 * Plays short flip-book effects from a horizontal strip texture: an explosion, a knight's death, a
 * rupee pickup and a hit on an enemy. Each message sets the texture, frame count, frame time and
 * scale. SetAndPlayAnimation then places the quad on the line from the main camera to the event,
 * at a fixed distance. Update advances the texture offset one frame per interval, turns the quad
 * to face the camera, and after the last frame parks it at x = -9000. The textures live in a
 * static table shared by all instances, filled once by LoadResources, which must run before any
 * effect plays.
 */
using UnityEngine;
using System.Collections;

public class SpriteAnimationFeedback: ISubjectObserver {
	
	/// <summary>
	/// Keys into the shared texture table.
	/// </summary>
	private enum TEXTUREID
	{
		TID_EXPLOTION,				// explotion
		TID_KNIGHTDEAD,
		TID_RUPIETAKEN,
		TID_PLAYERHITENEMY,
		TID_POWERUPTAKEN,
	}
	
	private static Hashtable m_htTextures = new Hashtable();
	/// <summary>
	/// Guards LoadResources, because Hashtable.Add throws on a key that is already present.
	/// </summary>
	private static bool m_bAlreadyLoaded = false;
	
	private GameObject m_goProtagonist;
	private Vector3	m_vPosition = new Vector3(0.0f, 0.0f, 0.0f);
	private float m_fOffset;

	private float m_fTimeInterval = 0.06f;

	private bool m_bFollowPlayer;
	private bool m_bPlay;
	private Vector3 m_vOriginalScale;
	
	// counters & params
	private float m_fNextTime;
	/// <summary>
	/// Fraction of the strip that one frame covers, 1 / m_fFrameNumber.
	/// </summary>
	private float m_fSegmentTile;
	private int	m_iFrameCount;

	private float m_fFrameNumber = 1.0f;
	private float m_fDistFromCam = 10.0f;
	private Vector2 m_vTextureOffset = new Vector2(0.05f, 0.0f);	
	private Vector2 m_vTextureTiling = new Vector2(0.0666f,1.0f);
	
	
	
	private void Start () 
	{
		Register();
		
		m_goProtagonist = GameObject.Find("Protagonist").gameObject;
		
		// Parked far out along x while idle, so the quad is out of view.
		transform.position = new Vector3(-9000.0f ,0.0f ,0.0f);
		m_vOriginalScale = transform.localScale;
	}
	
	private void Update()
	{
		if (m_bPlay && Time.time > m_fNextTime)
		{			
			// The next frame is due one interval later; the timing uses the game clock, so the
			// frame rate only limits how often frames can advance.
			m_fNextTime = Time.time + m_fTimeInterval;
			m_fOffset += m_fSegmentTile;
			m_vTextureOffset.x = m_fOffset;
			renderer.material.mainTextureOffset = m_vTextureOffset;
			transform.LookAt(Camera.main.transform);

			m_iFrameCount++;
			// When following, the quad is placed again each tick on the line from the camera to
			// the protagonist; none of the cases below turn this on.
			if (m_bFollowPlayer)
			{
				Vector3 vDir = m_goProtagonist.transform.position - Camera.main.transform.position;
				vDir.Normalize();
				m_vPosition = Camera.main.transform.position + vDir*m_fDistFromCam;
				transform.position = m_vPosition;
			}
			
			// For the explosion, 15 frames at 0.06 s take 0.9 s, and the offset rises by 1/15 each
			// tick until it reaches 1.0.
			if (m_iFrameCount >= m_fFrameNumber)
			{
				m_bPlay = false;
				m_iFrameCount = 0;

				// Only x is reset; y and z keep the last position.
				m_vPosition.x = -9000.0f;
				m_fOffset = 0.0f;

				transform.position = m_vPosition;
			}
		}
	}
	
	public static void LoadResources()
	{
		if (!m_bAlreadyLoaded)
		{
			m_htTextures.Add(TEXTUREID.TID_EXPLOTION, Resources.Load("Visual Resources/AnimationFeedback/Textures/BombExplotion") as Texture2D);
			m_htTextures.Add(TEXTUREID.TID_KNIGHTDEAD, Resources.Load("Visual Resources/AnimationFeedback/Textures/KnightDead") as Texture2D);
			m_htTextures.Add(TEXTUREID.TID_RUPIETAKEN, Resources.Load("Visual Resources/AnimationFeedback/Textures/RupieTakenFeedback") as Texture2D);
			m_htTextures.Add(TEXTUREID.TID_PLAYERHITENEMY, Resources.Load("Visual Resources/AnimationFeedback/Textures/HitEnemyFeedback") as Texture2D);
			m_htTextures.Add(TEXTUREID.TID_POWERUPTAKEN, Resources.Load("Visual Resources/AnimationFeedback/Textures/PowerUpFeedback") as Texture2D);
			
			m_bAlreadyLoaded = true;
		}
	}
	
	//@Override
	public override void SendStateMessage (GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments){
		
		switch(iGameplayMessage)
		{
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_SPIKEBOMBHITPLAYER:
			
			Vector3 vPosAux = GameObject.Find(iPlusArgments.Argments[0] as string).gameObject.transform.position;
			
			m_fNextTime = Time.time + m_fTimeInterval;
			// Each case starts from the scale saved in Start before multiplying, so repeated
			// effects do not keep shrinking the quad.
			transform.localScale =  m_vOriginalScale;
			m_fDistFromCam = 5.0f;
			m_fFrameNumber = 15f;
			m_fSegmentTile = 1.0f/m_fFrameNumber;
			m_iFrameCount = 0;
			m_vTextureOffset.x = 0.05f;
			m_fOffset = 0.0f;
			// The tiling width matches the frame fraction, about 1/15, so only one frame of the
			// strip shows at a time.
			m_vTextureTiling.x = 0.06666f;
			m_fTimeInterval = 0.06f;
			
			
			m_bFollowPlayer = false;		
			renderer.material.mainTextureScale = m_vTextureTiling;
			
			SetAndPlayAnimation(TEXTUREID.TID_EXPLOTION, vPosAux);					
		break;
		
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYDEADANIMATION_END:
			
			Vector3 vPosAux1 = GameObject.Find(iPlusArgments.Argments[0] as string).gameObject.transform.position;
			
			m_fNextTime = Time.time + m_fTimeInterval;
			transform.localScale =  m_vOriginalScale;
			transform.localScale *= 0.4f;
			m_fDistFromCam = 5.0f;
			m_fFrameNumber = 15f;
			m_fSegmentTile = 1.0f/m_fFrameNumber;
			m_iFrameCount = 0;
			m_vTextureOffset.x = 0.05f;
			m_fOffset = 0.0f;
			m_vTextureTiling.x = 0.06666f;
			m_fTimeInterval = 0.06f;
			
			m_bFollowPlayer = false;		
			renderer.material.mainTextureScale = m_vTextureTiling;
			
			SetAndPlayAnimation(TEXTUREID.TID_KNIGHTDEAD, vPosAux1);					
		break;

		case GameplayStatus.GAMEPLAYMESSAGES.GPM_RUPIETAKEN:
			
			Vector3 vPosAux2 = GameObject.Find(iPlusArgments.Argments[0] as string).gameObject.transform.position;
			
			m_fNextTime = Time.time + m_fTimeInterval;
			transform.localScale =  m_vOriginalScale;
			transform.localScale *= 0.5f;
			m_fDistFromCam = 10.0f;
			m_fFrameNumber = 15f;
			m_fSegmentTile = 1.0f/m_fFrameNumber;
			m_iFrameCount = 0;
			m_vTextureOffset.x = 0.05f;
			m_fOffset = 0.0f;
			m_vTextureTiling.x = 0.06666f;
			// The rupee effect runs 15 frames at 0.04 s, 0.6 s in all.
			m_fTimeInterval = 0.04f;
			
			m_bFollowPlayer = false;		
			renderer.material.mainTextureScale = m_vTextureTiling;
			
			SetAndPlayAnimation(TEXTUREID.TID_RUPIETAKEN, vPosAux2);					
		break;
			
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYERHITENEMY:
			
			Vector3 vPosAux3 = GameObject.Find(iPlusArgments.Argments[0] as string).gameObject.transform.position;
			
			m_fNextTime = Time.time + m_fTimeInterval;
			transform.localScale =  m_vOriginalScale;
			transform.localScale *= 0.2f;
			// The hit effect runs 10 frames at 0.03 s, 0.3 s in all, with a tiling and step of
			// 0.1, and sits 3 units from the camera instead of 5.
			m_fDistFromCam = 3.0f;
			m_fFrameNumber = 10f;
			m_fSegmentTile = 1.0f/m_fFrameNumber;
			m_iFrameCount = 0;
			m_vTextureOffset.x = 0.1f;
			m_fOffset = 0.0f;
			m_vTextureTiling.x = 0.1f;
			m_fTimeInterval = 0.03f;
			
			m_bFollowPlayer = false;		
			renderer.material.mainTextureScale = m_vTextureTiling;
			
			SetAndPlayAnimation(TEXTUREID.TID_PLAYERHITENEMY, vPosAux3);					
		break;
			
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSPEEDTAKEN:
		break;
		}
	}
	
	private void SetAndPlayAnimation(TEXTUREID iTextureID, Vector3 iOrigin) {
		
		Vector3 vDir = iOrigin - Camera.main.transform.position;
		vDir.Normalize();
		// The normalized camera-to-origin direction times m_fDistFromCam puts the quad at that
		// distance from the camera, in line with the event.
		m_vPosition = Camera.main.transform.position + vDir*m_fDistFromCam;
		transform.position = m_vPosition;
		m_bPlay = true;
		renderer.material.mainTextureOffset = m_vTextureOffset;
		// A Hashtable returns null for a missing key, so if LoadResources has not run the material
		// gets no texture.
		renderer.material.mainTexture = m_htTextures[iTextureID] as Texture2D;
	}
}
