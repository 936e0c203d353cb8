/*
 * Runs the world and level selection screen in three views: a world carousel, a paged grid of
 * level slots, and a detail view for one level where it can be played or bought. The current world
 * number is one-based and selects WorldProperties from WorldGameLevelManager, while the selected
 * level is kept zero-based; the grid is rebuilt from those properties whenever the page, world or
 * unlock state changes. Buying a level starts a coin-count animation in Update that, once its
 * timer runs out, refreshes the grid and returns to it. Play and main-menu actions store the next
 * scene in GUILoadingBehaviour and load the loading scene.
 */
using UnityEngine;

public class WorldAndLevelSelectionGUIManager : MonoBehaviour 
{

	enum GUISTATE
	{
		GS_WORLDSELECTION,
		GS_LEVELSELECTION,
	};


	//World and Level selection groups.
	public GameObject m_guiUserLevelLabel;
	public GameObject m_guiUserCoins;

    public GameObject m_guiWorldSelectionGroup;	
    public GameObject m_guiWorldTextureSprite;
    public GameObject m_guiButtonNext;
    public GameObject m_guiButtonPrev;
    public GameObject m_guiButtonBack;
	public GameObject m_guiWorldLabelName;
	public GameObject m_guiWorldLabelLevels;

	public GameObject m_guiLevelSelectionGroup;
	/// <summary>
	/// The grid's slot objects, filled page by page; it needs at least m_iLevelPerPage entries,
	/// because slot indexes run up to m_iLevelPerPage - 1 on a full page.
	/// </summary>
	public GameObject[] m_guiLevelsSlots;
	
	
	public GameObject m_guiLevelDetailGroup;
	public GameObject m_guiLevelCostIcon;
	public GameObject m_guiLevelRupeeIcon;
	public GameObject m_guiLevelEnemiesKilledIcon;
	public GameObject m_guiLevelStealthIcon;
	public GameObject m_guiMyBestTimeLabel;
	public GameObject m_guiLevelNameLabel;

	public GameObject m_guiLockedView;
	public GameObject m_guiUnlockedView;
	/// <summary>
	/// Shown in place of the locked view while the purchase animation runs.
	/// </summary>
	public GameObject m_guiUnlockedAnimationView; 

    private int m_iLevelPerPage = 9;
    private int m_iCurrentWorldSelection = 1;
    private int m_iCurrentLevelSelection = 1;
	/// <summary>
	/// Zero-based page index into the current world's level list.
	/// </summary>
	private int m_iPageCount 			 = 0;
    /// <summary>
    /// Index of the last page, not a count: 20 levels give (20 - 1) / 9 = 2, so pages 0 to 2.
    /// </summary>
    private int m_iNumberOfPages;
	//Pagination
	public GameObject m_guiBtnLevelListNextPage;
	public GameObject m_guiBtnLevelListPrevPage;
	public GameObject m_guiAvailableSoonLabel;


	//Buy animation section...
	private bool m_bPlayCoinsAnimation;
	/// <summary>
	/// Seconds the purchase coin animation runs before the grid is rebuilt.
	/// </summary>
	private float m_fFadeUnlockTime = 2.0f;


	private int m_iCoinToReach;
	private int m_iCoinCurrent;
	private float m_fFadeNextTime;

	private GUISTATE m_enCurrentGUIState;

	// Use this for initialization
	void Start () 
	{
		// The world data must be initialized before any WorldProperties lookup, including the one
		// in UpdateWorldSelectionTexture right after.
		WorldGameLevelManager.InitWorldGameLevel();
		m_guiUserLevelLabel.GetComponent<UILabel>().text 	= UserPropertiesManager.GetUserLevelAsString();
		m_guiUserCoins.GetComponent<UILabel>().text 		= UserPropertiesManager. Coins.ToString() + " coins";
		UpdateWorldSelectionTexture();
		BannerAdsManager.ShowBanner (true, false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_bPlayCoinsAnimation)
		{
			// Casting truncates, so the balance shrinks toward a lower target: from 500 toward 400
			// with deltaTime 0.02 it gives 498. Against a higher target it can stall, which is why
			// the final value is written when the timer ends.
			m_iCoinCurrent 	=  (int) Mathf.Lerp(m_iCoinCurrent, m_iCoinToReach, Time.deltaTime);
			m_guiUserCoins.GetComponent<UILabel>().text = m_iCoinCurrent.ToString() + " coins";
	
			// The animation ends on time, not on reaching the target; then the grid is refilled
			// with the new unlock state and the level view replaces the detail view.
			if(Time.time > m_fFadeNextTime)
			{
				m_bPlayCoinsAnimation = false;
				m_guiUserCoins.GetComponent<UILabel>().text = m_iCoinToReach.ToString() + " coins";
				
				UpdateAndFillGameLevelsSlots();
				OnBackToLevelSelectionClick();
				
			}
	
		}

	}

	private void UpdateWorldSelectionTexture()
	{
        WorldProperties lWorldProperties = WorldGameLevelManager.GetWorldProperties(m_iCurrentWorldSelection);

        // Both the sprite and the button's normal sprite get the world image so NGUI does not
        // restore the old one after hover or press.
        m_guiWorldTextureSprite.GetComponent<UISprite>().spriteName = lWorldProperties.TextureImageID;
        m_guiWorldTextureSprite.GetComponent<UIButton>().normalSprite = lWorldProperties.TextureImageID;
        m_guiWorldLabelName.GetComponent<UILabel>().text = lWorldProperties.WorldName;
        // Shows unlocked over total levels, e.g. 3/12.
        m_guiWorldLabelLevels.GetComponent<UILabel>().text = lWorldProperties.WorldLevelUnlocked + "/" + lWorldProperties.WorldLevelNum;

	}
	
    private void UpdateButtonState()
	{
        // Hides Next on the last world and Prev on world 1; worlds are numbered from 1 to
        // NumberOfWorlds.
        if (m_iCurrentWorldSelection == WorldGameLevelManager.NumberOfWorlds)
		{
			NGUITools.SetActive(m_guiButtonNext,false);
		}
		else
		{
			NGUITools.SetActive(m_guiButtonNext,true);
		}

		if(m_iCurrentWorldSelection == 1)
		{
			NGUITools.SetActive(m_guiButtonPrev,false);
		}
		else
		{
			NGUITools.SetActive(m_guiButtonPrev,true);
		}
	}

	public void OnNextButtonClick()
	{
		if(m_iCurrentWorldSelection < WorldGameLevelManager.NumberOfWorlds)
		{
			m_iCurrentWorldSelection++;
			UpdateWorldSelectionTexture();
			UpdateButtonState();
		}
	}
	
	public void OnPrevButtonClick()
	{
		if(m_iCurrentWorldSelection > 1)
		{
			m_iCurrentWorldSelection--;
			UpdateWorldSelectionTexture();
			UpdateButtonState();
		}
		
	}
	
	private void CleanLevelSlots()
	{
		for(int i=0; i < m_guiLevelsSlots.Length; i++)
		{
			NGUITools.SetActive(m_guiLevelsSlots[i],false);
		}	
	}
	
	public void OnWorldSelectedClick()
	{
		NGUITools.SetActive(m_guiWorldSelectionGroup,false);
		NGUITools.SetActive(m_guiLevelSelectionGroup,true);
		
		// Entering a world always starts at its first page.
		m_iPageCount = 0;
		UpdateAndFillGameLevelsSlots();
		
	}
	
	
	private void UpdateAndFillGameLevelsSlots()
	{
		// Hiding every slot first leaves only this page's slots visible, so a short last page
		// shows no stale slots from earlier pages.
		CleanLevelSlots();

        WorldProperties lWorldProperties = WorldGameLevelManager.GetWorldProperties(m_iCurrentWorldSelection);
        m_iNumberOfPages = lWorldProperties.WorldLevelNum / m_guiLevelsSlots.Length;
		m_iNumberOfPages = (lWorldProperties.WorldLevelNum - 1) / m_iLevelPerPage;
        // A world with no levels shows the available-soon label and no page buttons instead of
        // slots.
        if (lWorldProperties.WorldLevelNum > 0)
		{
			NGUITools.SetActive(m_guiBtnLevelListNextPage,true);
			NGUITools.SetActive(m_guiBtnLevelListPrevPage,true);
			NGUITools.SetActive(m_guiAvailableSoonLabel,false);
			if(m_iPageCount == 0)
			{
				NGUITools.SetActive(m_guiBtnLevelListPrevPage,false);
			}
			if(m_iPageCount == m_iNumberOfPages)
			{
				NGUITools.SetActive(m_guiBtnLevelListNextPage,false);
			}
			// The page covers indexes from lStartingPoint up to, not including, lPageNumSlot,
			// capped at the level count: with 20 levels, page 2 covers 18 and 19, placed in slots
			// 0 and 1.
			int lStartingPoint 	= m_iPageCount * m_iLevelPerPage; 
			int lPageNumSlot	= (m_iPageCount + 1) * m_iLevelPerPage;
            if (lPageNumSlot > lWorldProperties.WorldLevelNum)
			{
				lPageNumSlot = lWorldProperties.WorldLevelNum;
			}

			for (int i = lStartingPoint; i < lPageNumSlot; i++) 
			{
				//Initialize single slot.
                GameLevelInfo lLevelInfo = lWorldProperties.GetGameLevelAt(i);
				NGUITools.SetActive (m_guiLevelsSlots [i - lStartingPoint], true);

				// Labels are one-based; LevelSelectedClick passes this text back to
				// OnLevelSelectedClick, which parses it and subtracts 1 to get the index.
				m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("LevelNumberLabel").GetComponent<UILabel> ().text = (i + 1).ToString ();
				if (lLevelInfo.IsUnlocked) {

					m_guiLevelsSlots [i - lStartingPoint].GetComponent<UISprite>().spriteName = "level";
					m_guiLevelsSlots [i - lStartingPoint].GetComponent<UIButton>().normalSprite = "level";
					
					NGUITools.SetActive (m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("LevelNumberLabel").GetComponent<UILabel> ().gameObject, true);
					NGUITools.SetActive (m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("RupeeThropy").gameObject, true);
					NGUITools.SetActive (m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("KillThropy").gameObject, true);
					NGUITools.SetActive (m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("StealthThropy").gameObject, true);
					NGUITools.SetActive (m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("UnlockLabel").gameObject, false);
					
					// Trophy icons stay visible on unlocked levels and are tinted white when
					// earned and black when not; rupees and kills count as earned only when the
					// totals match exactly.
					if (lLevelInfo.NumberOfRupeeTaken == lLevelInfo.NumberOfRupeeIntoLevel) {
						m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("RupeeThropy").GetComponent<UISprite> ().color = Color.white;
					} else {
						m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("RupeeThropy").GetComponent<UISprite> ().color = Color.black;
					}
					
					if (lLevelInfo.NumberOfEnemiesKilled == lLevelInfo.NumberOfEnemiesIntoLevel) {
						m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("KillThropy").GetComponent<UISprite> ().color = Color.white;
					} else {
						m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("KillThropy").GetComponent<UISprite> ().color = Color.black;
					}
					
					if (lLevelInfo.StealthThropy) {
						m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("StealthThropy").GetComponent<UISprite> ().color = Color.white;
					} else {
						m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("StealthThropy").GetComponent<UISprite> ().color = Color.black;
					}
					
					NGUITools.SetActive (m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("UnlockLabel").gameObject, false);

				} else {
					//it's locked
					m_guiLevelsSlots [i - lStartingPoint].GetComponent<UISprite>().spriteName = "level_locked";
					m_guiLevelsSlots [i - lStartingPoint].GetComponent<UIButton>().normalSprite = "level_locked";
					
					// Locked slots hide the number and trophies and show the unlock label instead.
					NGUITools.SetActive (m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("LevelNumberLabel").GetComponent<UILabel> ().gameObject, false);
					NGUITools.SetActive (m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("RupeeThropy").gameObject, false);
					NGUITools.SetActive (m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("KillThropy").gameObject, false);
					NGUITools.SetActive (m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("StealthThropy").gameObject, false);
					NGUITools.SetActive (m_guiLevelsSlots [i - lStartingPoint].transform.FindChild ("UnlockLabel").gameObject, true);
					
				}
			}

		}
		else
		{
			//Message in list.
			NGUITools.SetActive(m_guiBtnLevelListNextPage,false);
			NGUITools.SetActive(m_guiBtnLevelListPrevPage,false);
			NGUITools.SetActive(m_guiAvailableSoonLabel,true);
		}
	}




	/// <summary>
	/// Swaps the grid for the detail view of one level; iLevelSelected must be the one-based number
	/// text, and it becomes the zero-based m_iCurrentLevelSelection used later by buy and play.
	/// </summary>
	public void OnLevelSelectedClick(string iLevelSelected)
	{
		CleanLevelSlots();
		NGUITools.SetActive(m_guiBtnLevelListNextPage,false);
		NGUITools.SetActive(m_guiBtnLevelListPrevPage,false);

		NGUITools.SetActive(m_guiLevelDetailGroup,true);
		// The back button is hidden while the details are shown and restored by
		// OnBackToLevelSelectionClick.
		NGUITools.SetActive(m_guiButtonBack,false);

		NGUITools.SetActive(m_guiUnlockedAnimationView,false);

        WorldProperties lWorldProperties = WorldGameLevelManager.GetWorldProperties(m_iCurrentWorldSelection);

		//0 based so we need level -1
		m_iCurrentLevelSelection 	= int.Parse(iLevelSelected) -1; 

	    GameLevelInfo lLevelInfo  = lWorldProperties.GetGameLevelAt(m_iCurrentLevelSelection);

		m_guiLevelCostIcon.transform.FindChild("CostLabel").GetComponent<UILabel>().text = lLevelInfo.CostInCoins.ToString();
		m_guiLevelRupeeIcon.transform.FindChild("Description").GetComponent<UILabel>().text = lLevelInfo.NumberOfRupeeTaken + "/" + lLevelInfo.NumberOfRupeeIntoLevel;
		m_guiLevelEnemiesKilledIcon.transform.FindChild("Description").GetComponent<UILabel>().text = lLevelInfo.NumberOfEnemiesKilled + "/" + lLevelInfo.NumberOfEnemiesIntoLevel;
			
			string lImageNameStealth = "stealth_off";
			if(lLevelInfo.StealthThropy)
			{
				lImageNameStealth = "stealth_icon";
			}
				
		m_guiLevelStealthIcon.GetComponent<UISprite>().spriteName = lImageNameStealth;
			
		m_guiMyBestTimeLabel.GetComponent<UILabel>().text = lLevelInfo.MyBestTime;
		m_guiLevelNameLabel.GetComponent<UILabel>().text = "level " + iLevelSelected;

			
		// Exactly one of the unlocked and locked views is shown, matching the level's state; the
		// purchase animation view stays hidden until a buy succeeds.
		if(lLevelInfo.IsUnlocked)
		{
			NGUITools.SetActive(m_guiUnlockedView,true);
			NGUITools.SetActive(m_guiLockedView,false);
			NGUITools.SetActive(m_guiUnlockedAnimationView,false);
		}
		else
		{
			NGUITools.SetActive(m_guiUnlockedView,false);
			NGUITools.SetActive(m_guiLockedView,true);
			NGUITools.SetActive(m_guiUnlockedAnimationView,false);
		}
	}
	
	public void OnBackToWorldSelectionClick()
	{
		NGUITools.SetActive(m_guiLevelDetailGroup,false);
		NGUITools.SetActive(m_guiLevelSelectionGroup,false);
		NGUITools.SetActive(m_guiWorldSelectionGroup,true);
		
		CleanLevelSlots();
	}
	
	
	/// <summary>
	/// Rebuilds the grid before showing it so unlocks made in the detail view appear; it is also
	/// the closing step of the purchase animation.
	/// </summary>
	public void OnBackToLevelSelectionClick()
	{
		UpdateAndFillGameLevelsSlots();
		NGUITools.SetActive(m_guiButtonBack,true);
		
		NGUITools.SetActive(m_guiLevelDetailGroup,false);
		NGUITools.SetActive(m_guiLevelSelectionGroup,true);

	}
	
	public void OnBuyLevelClick()
	{
        WorldProperties lWorldProperties = WorldGameLevelManager.GetWorldProperties(m_iCurrentWorldSelection);
        GameLevelInfo lLevelInfo = lWorldProperties.GetGameLevelAt(m_iCurrentLevelSelection);
		// The balance is read before SubtractCoins so the animation starts from the old amount,
		// and PlayCoinAnimation then reads the reduced balance as its target. Nothing happens when
		// BuyAndUnlockLevel returns false.
		if(WorldGameLevelManager.BuyAndUnlockLevel(lLevelInfo))
		{
			m_iCoinCurrent	= UserPropertiesManager.Coins;
			UserPropertiesManager.SubtractCoins(lLevelInfo.CostInCoins);
			PlayCoinAnimation();
		}
	}
	
	public void OnGoBackToMainMenuClick()
	{
		GUILoadingBehaviour.SceneToLoad = "MainMenuScreen";
		Application.LoadLevel("loading_screen");
	}
	
	public void OnPlayLevelClick()
	{
        WorldProperties lWorldProperties = WorldGameLevelManager.GetWorldProperties(m_iCurrentWorldSelection);
		GameLevelInfo lLevelInfo = lWorldProperties.GetGameLevelAt(m_iCurrentLevelSelection);
		
		GUILoadingBehaviour.SceneToLoad = lLevelInfo.LevelName;
		// Asks the loading scene for the full-screen banner when moving into a level;
		// OnGoBackToMainMenuClick leaves this flag as it was.
		GUILoadingBehaviour.ShowFullScreenBanner = true;
		Application.LoadLevel("loading_screen");
		
	}

	private void PlayCoinAnimation()
	{
		//We show the unlock animation ... 
		NGUITools.SetActive(m_guiLockedView,false);
		NGUITools.SetActive(m_guiUnlockedAnimationView,true);

		m_bPlayCoinsAnimation 	= true;
		m_iCoinToReach	      	= UserPropertiesManager.Coins;
				
		// Update stops the animation once Time.time passes this moment, two seconds after the
		// purchase.
		m_fFadeNextTime 		= Time.time + m_fFadeUnlockTime; 

	}

	public void OnGoToShopClick()
	{
		GUILoadingBehaviour.GoToScene("ShopGameScreen",false);
	}

	public void OnResetUnlockAnimation()
	{
	}

	public void OnNextPageClick()
	{
		// Page moves are bounded by 0 and m_iNumberOfPages, which the last grid fill computed for
		// the current world.
		if(m_iPageCount < m_iNumberOfPages)
		{
			m_iPageCount++;
			UpdateAndFillGameLevelsSlots();
		}
		
	}
	
	public void OnPrevPageClick()
	{
		if(m_iPageCount > 0)
		{
		
			m_iPageCount--;
			UpdateAndFillGameLevelsSlots();
		}
	}

	public void OnFacebookButtonClick()
	{
		Application.OpenURL("https://www.facebook.com/sample.studio.page");
		
	}

	public void OnWebsiteButtonClick()
	{
		Application.OpenURL("http://www.sample-studio.example");
		
	}
}
