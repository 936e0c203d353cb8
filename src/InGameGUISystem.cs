/*
 * Drives the in-game HUD and its overlay panels: it shows or hides the tips, pause,
 * level-completed, game-over, chasing and warning panels, updates the timer and power-up slots,
 * and fills the pause and level-completed summaries. Start caches the labels and icons inside the
 * level-completed panel by child path, so those objects must exist under Background when the scene
 * starts. PlayLevelCompletedAnimation fills that panel and arms a coin counter that Update then
 * raises frame by frame toward the total.
 */
using UnityEngine;

public class InGameGUISystem : MonoBehaviour 
{
	public GameObject m_guiTimerLabel;
	public GameObject m_guiTipsSprite;
	public GameObject m_guiPausePanel;
	public GameObject m_guiLevelCompletedPanel;
	public GameObject m_guiGameOverPanel;
	public GameObject m_guiChasingPanel;
	public GameObject m_guiWarningPanel;
	

	public GameObject m_goPowerUpSlot1;
	public GameObject m_goPowerUpSlot2;
	public GameObject m_goPowerUpSlot3;

	//Animation Score
	private float m_fCoinNextTime 	= 0.0f;
	private float m_fCoinAnDelay 	= 2.1f;

	/// <summary>
	/// Starts true; while both coin values are still zero, the first pass of Update writes 0 coins
	/// and ends the counter.
	/// </summary>
	private bool m_bIsCoinAnStarted = true;
	private bool m_bIsCoinAnEnded 	= false;

	private int m_iCoinsCurrentValue;
	private int m_iCointsToReach;


	private GameObject m_goCoinsGroup;
	private GameObject m_goCoinTakenIcon1;
	private GameObject m_goCoinTakenIcon2;
	private GameObject m_goCoinTakenIcon3;
	private UILabel m_uiCoinsLabel;
	private UILabel m_uiTimeLabel;
	private GameObject m_goNewRecord;

	//Enemy kills
	private UILabel m_uiEnemiesKilled;

	private GameObject m_goStealthTrophy;


	// Use this for initialization
	void Start () 
	{
		// Each lookup follows a fixed child path under Background; FindChild returns null for a
		// missing name, so a renamed object makes the following access throw.
		m_goCoinsGroup 		= m_guiLevelCompletedPanel.transform.FindChild("Background").transform.FindChild("MyCoinsTaken").gameObject;
		m_uiCoinsLabel 	= m_goCoinsGroup.transform.FindChild("CoinsTakenLabel").GetComponent<UILabel>();
		
		m_uiTimeLabel = m_guiLevelCompletedPanel.transform.FindChild("Background").transform.FindChild("BestTimeIcon").transform.FindChild("TimeLabel").GetComponent<UILabel>();
		
		m_goNewRecord = m_guiLevelCompletedPanel.transform.FindChild("Background").transform.FindChild("NewRecordLabel").gameObject;

		m_goCoinTakenIcon1 = m_guiLevelCompletedPanel.transform.FindChild("Background").transform.FindChild("RupeeTaken1").gameObject;
		m_goCoinTakenIcon2 = m_guiLevelCompletedPanel.transform.FindChild("Background").transform.FindChild("RupeeTaken2").gameObject;
		m_goCoinTakenIcon3 = m_guiLevelCompletedPanel.transform.FindChild("Background").transform.FindChild("RupeeTaken3").gameObject;

		m_uiEnemiesKilled = m_guiLevelCompletedPanel.transform.FindChild("Background").transform.FindChild("KillsIcon").transform.FindChild("Label").GetComponent<UILabel>();


		m_goStealthTrophy =  m_guiLevelCompletedPanel.transform.FindChild("Background").transform.FindChild("StealthThropyTakenIcon").gameObject;

		// The new-record label starts hidden and is shown only by PlayLevelCompletedAnimation when
		// a record is set.
		NGUITools.SetActive(m_goNewRecord,false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_bIsCoinAnStarted &&  Time.time > m_fCoinNextTime)
		{
			// Eases toward the target by the frame's delta fraction and rounds up: from 10 toward
			// 50 with deltaTime 0.02, Lerp gives 10.8 and the label shows 11.
			int lNumber =  Mathf.CeilToInt(Mathf.Lerp(m_iCoinsCurrentValue, m_iCointsToReach, Time.deltaTime));
			m_uiCoinsLabel.text =  lNumber.ToString() + " coins";
			m_iCoinsCurrentValue = lNumber;
			
			// The counter stops on exact equality; rounding up never overshoots a higher target,
			// because Lerp with t at most 1 stays at or below it.
			if(m_iCointsToReach == m_iCoinsCurrentValue)
			{
				m_bIsCoinAnStarted = false;
				m_bIsCoinAnEnded = true;
				
			}
		}
	}
	
	public void UpdateTimerLabel(string iTime)
	{
		m_guiTimerLabel.GetComponent<UILabel>().text = iTime;
	}
	
	public void SetTipsTexture(string iTextureID)
	{
		m_guiTipsSprite.GetComponent<UISprite>().spriteName = iTextureID;
	}
	
	public void ShowTips(bool iValue)
	{
		NGUITools.SetActive(m_guiTipsSprite,iValue);
	}
	
	public void ShowPauseMenu(bool iValue)
	{
		NGUITools.SetActive(m_guiPausePanel,iValue);
	}
	
	public void ShowLevelCompletedMenu(bool iValue)
	{
		NGUITools.SetActive(m_guiLevelCompletedPanel,iValue);	
	}
	
	public void ShowGameOverMenu(bool iValue)
	{
		NGUITools.SetActive(m_guiGameOverPanel,iValue);
	}
	
	public void ShowChasingGUI(bool iValue)
	{
		NGUITools.SetActive(m_guiChasingPanel,iValue);
	}
	
	public void ShowWarningGUI(bool iValue)
	{
		NGUITools.SetActive(m_guiWarningPanel,iValue);
	}

	/// <summary>
	/// Slots are numbered 1 to 3; any other number changes nothing.
	/// </summary>
	public void SetSlotEmpty(int iSlot)
	{
		if(iSlot == 1)
		{
			m_goPowerUpSlot1.GetComponent<UISprite>().spriteName = "empty_slot";
		}
		else if(iSlot == 2)
		{
			m_goPowerUpSlot2.GetComponent<UISprite>().spriteName = "empty_slot";
		}
		else if(iSlot ==3)
		{
			m_goPowerUpSlot3.GetComponent<UISprite>().spriteName = "empty_slot";
		}

	}

	/// <summary>
	/// Looks its child objects up on every call, so the pause panel needs BestTimeLabel, the three
	/// RupeeTaken sprites, StealthThropyIcon and EnemyKilledIcon/ResultDescription under it.
	/// </summary>
	public void SetPauseMenuParams(string iBestTime, int iRupeeTaken, string iEnemiesKilled, bool iStealthThropy)
	{

		UILabel lBestTimeLabel 	= m_guiPausePanel.transform.FindChild("BestTimeLabel").GetComponent<UILabel>();
		UILabel lLabelEnemiesKilled = m_guiPausePanel.transform.FindChild("EnemyKilledIcon").transform.FindChild("ResultDescription").GetComponent<UILabel>();

		UISprite lSpriteRupeeTaken1 = m_guiPausePanel.transform.FindChild("RupeeTaken1").GetComponent<UISprite>();
		UISprite lSpriteRupeeTaken2 = m_guiPausePanel.transform.FindChild("RupeeTaken2").GetComponent<UISprite>();
		UISprite lSpriteRupeeTaken3 = m_guiPausePanel.transform.FindChild("RupeeTaken3").GetComponent<UISprite>();
		UISprite lSpriteStealthThropy = m_guiPausePanel.transform.FindChild("StealthThropyIcon").GetComponent<UISprite>();


		lBestTimeLabel.text = iBestTime;
		lLabelEnemiesKilled.text = iEnemiesKilled;
		// Lights the first iRupeeTaken coin icons, e.g. 2 shows coin, coin, coin_off; a count
		// outside 0 to 3 leaves all three sprites as they were.
		switch(iRupeeTaken)
		{
		case 0:
				lSpriteRupeeTaken1.spriteName = "coin_off";
				lSpriteRupeeTaken2.spriteName = "coin_off";
				lSpriteRupeeTaken3.spriteName = "coin_off";
			break;
		case 1:
				lSpriteRupeeTaken1.spriteName = "coin";
				lSpriteRupeeTaken2.spriteName = "coin_off";
				lSpriteRupeeTaken3.spriteName = "coin_off";

			break;
		case 2:
				lSpriteRupeeTaken1.spriteName = "coin";
				lSpriteRupeeTaken2.spriteName = "coin";
				lSpriteRupeeTaken3.spriteName = "coin_off";
			break;
		case 3:
				lSpriteRupeeTaken1.spriteName = "coin";
				lSpriteRupeeTaken2.spriteName = "coin";
				lSpriteRupeeTaken3.spriteName = "coin";
			break;

		}

		if(iStealthThropy)
		{
			lSpriteStealthThropy.spriteName = "stealth_icon";
		}
		else
		{
			lSpriteStealthThropy.spriteName = "stealth_off";
		}

	}

	public void PlayMyCurrentTime(float iTime, bool iNewRecord)
	{
	}

	/// <summary>
	/// Besides filling the summary labels, this arms the coin counter: Update will count from
	/// iCurrentCoins up to iTotalCoins.
	/// </summary>
	public void PlayLevelCompletedAnimation(int iCurrentCoins, int iTotalCoins, string iCurrentTime,  bool iNewRecord, int iRupeeTaken, int iEnKilled, int iEnPresent, bool iStealthThropy)
	{
		m_iCoinsCurrentValue 	= iCurrentCoins;
		m_iCointsToReach		= iTotalCoins;
		m_bIsCoinAnStarted 		= true;

		m_uiTimeLabel.text 		= iCurrentTime;
		m_uiEnemiesKilled.text = iEnKilled + "/" + iEnPresent;

		if(!iStealthThropy)
		{
			m_goStealthTrophy.GetComponent<UISprite>().spriteName = "stealth_off";
		}
		else
		{
			m_goStealthTrophy.GetComponent<UISprite>().spriteName = "stealth_icon";
		}
	
		// All three icons are reset first so the switch only has to light the taken ones; a count
		// outside 1 to 3 leaves them all off.
		m_goCoinTakenIcon1.GetComponent<UISprite>().spriteName = "coin_off";
		m_goCoinTakenIcon2.GetComponent<UISprite>().spriteName = "coin_off";
		m_goCoinTakenIcon3.GetComponent<UISprite>().spriteName = "coin_off";

		switch(iRupeeTaken)
		{
		case 1: 
			m_goCoinTakenIcon1.GetComponent<UISprite>().spriteName = "coin";
			break;
		case 2: 
			m_goCoinTakenIcon1.GetComponent<UISprite>().spriteName = "coin";
			m_goCoinTakenIcon2.GetComponent<UISprite>().spriteName = "coin";
			break;
		case 3: 
			m_goCoinTakenIcon1.GetComponent<UISprite>().spriteName = "coin";
			m_goCoinTakenIcon2.GetComponent<UISprite>().spriteName = "coin";
			m_goCoinTakenIcon3.GetComponent<UISprite>().spriteName = "coin";
			break;
		}

		
		// A false iNewRecord does not hide the label; it relies on Start having hidden it.
		if(iNewRecord)
		{
			NGUITools.SetActive(m_goNewRecord,true);
			m_goNewRecord.GetComponent<TweenScale>().Play();
		}

	}
}
