/*
 * Game-over sequence. It shows a banner, fades the camera to black over one second, plays the
 * game-over sound and finds the enemy named by the first argument. After two seconds it sends
 * GPM_GAMEOVERSCENEENDED and deactivates the protagonist and the enemy. The banner is hidden again
 * in DeInitState.
 */
using UnityEngine;

public class GameOverSceneGameState : IGameState {

	float m_fTimeToReach;
	float m_fTimeToWait = 2.0f;
	
	GameplayStatus m_cGameplayStatus;
	GameObject m_goProtagonist,m_goEnemy;
	
	public GameOverSceneGameState()
	{
		m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_GAMEOVERSCENE;
		
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
		// Found at construction, so "Protagonist" must exist when this state is built.
		m_goProtagonist = GameObject.Find("Protagonist");
	}
	
	public override void InitState(StateArgment iArgment)
	{
		BannerAdsManager.ShowBanner(true, false);

		Utils.Log("GameOverSceneGameState::Init()");
		m_fTimeToReach = Time.time +m_fTimeToWait; 
		
		// The first argument must be the name of the enemy to hide later.
		m_goEnemy = GameObject.Find(iArgment.Argments[0] as string);
		
		Camera.main.GetComponent<CameraFade>().StartFade(Color.black, 1.0f);
		
		MusicManager.PlayStaticSound(MusicManager.SOUNDEFFECTLIST.LEVELGAMEOVER);
	}
	
	public override void UpdateState ()
	{
		if(Time.time > m_fTimeToReach)
		{		
			// Runs on every update after the deadline until the state changes, so the message and
			// the deactivations repeat.
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_GAMEOVERSCENEENDED, null);
			m_goProtagonist.gameObject.SetActive(false);
			m_goEnemy.gameObject.SetActive(false);
		}
	}
	
	private void PlayAnimation()
	{
		Vector3 characterPos = m_goProtagonist.transform.position;		
		characterPos.y = 2.0f;
	}
	
	public override void UpdateGUIState ()
	{
	}
	
	public override void DeInitState ()
	{
		BannerAdsManager.ShowBanner(false, false);

		Utils.Log("GameOverSceneGameState::DeInit()");
	}
}
