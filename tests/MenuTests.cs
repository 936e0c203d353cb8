// The screens before a level, driven through the host as a player would.
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Waits for the story intro, taps it away and waits for the main menu. The extra frame lets
	/// the menu draw before Shown is read.
	/// </summary>
	static void ToMenu(Game g)
	{
		g.RunUntilScene("PresentationIntroStoryScreen");
		g.Run("touch 400 300", "frames 1", "untouch");
		g.RunUntilScene("MainMenuScreen");
		g.Run("frames 1");
	}

	/// <summary>
	/// Runs the commands that lead away, waits for iScene and gives it one frame to draw.
	/// </summary>
	static void To(Game g, string iScene, params string[] iCommands)
	{
		g.Run(iCommands);
		g.RunUntilScene(iScene);
		g.Run("frames 1");
	}

	/// <summary>
	/// The helpers chain in order: the menu, then the level selection, then the shop, each reached
	/// by its button click.
	/// </summary>
	static void ToLevels(Game g)
	{
		ToMenu(g);
		To(g, "LevelSelectionScreen", "click PlayButton");
	}

	static void ToShop(Game g)
	{
		ToLevels(g);
		To(g, "ShopGameScreen", "click ShopButton");
	}

	[Fact]
	public void LogosThenStoryIntroWithSavedSoundPrefsAndATapSkipsIt()
	{
		using var g = new Game();
		// Fx is saved as 0 before the restart, so the effects start muted while the music keeps
		// its 0.5.
		PlayerPrefs.SetInt("Fx", 0);
		PlayerPrefs.Save();
		g.Restart();
		Assert.Contains("Logo: [logo_studio]", g.Shown());
		// The studio logo shows first. After 3.5 seconds the music logo replaces it.
		g.Run("seconds 3.5");
		Assert.Contains("Logo: [logo_music]", g.Shown());
		g.RunUntilScene("PresentationIntroStoryScreen", 5);
		// Five seconds without input do not leave the intro. A tap with two frames moves on to
		// LoadingUserDataScreen.
		g.Run("seconds 5");
		string sShown = g.Shown();
		Assert.Contains("audio AudioSpeaker: MAINTHEME volume 0.5 playing", sShown);
		Assert.Contains("audio SoundEffect: - volume 0\n", sShown);
		Assert.Equal("PresentationIntroStoryScreen", Application.loadedLevelName);
		g.Run("touch 400 300", "frames 2");
		Assert.Equal("LoadingUserDataScreen", Application.loadedLevelName);
		g.NoErrors();
	}

	[Fact]
	public void LoadingUserDataLoadsTheSavedGameThenTheMainMenu()
	{
		using var g = new Game();
		ToMenu(g);
		// The printed order is: user data loaded, banner hidden, then the loading screen before
		// the main menu.
		Assert.Contains("[scene] LoadingUserDataScreen\n[log] Banner hidden\n[scene] loading_screen\n[scene] MainMenuScreen", g.Printed());
		// The default save holds 500 coins, two worlds and a Silence potion in Slot2.
		Assert.Equal(500, UserPropertiesManager.Coins);
		Assert.Equal(2, WorldGameLevelManager.NumberOfWorlds);
		Assert.Equal("Silence potion", BuyableObjectsFactory.Slot2.BuyableObjectAttached.Name);
		g.NoErrors();
	}

	[Fact]
	public void LoadingScreenAsksTheFullScreenAdWaitsForItToFailThenLoads()
	{
		using var g = new Game();
		ToLevels(g);
		// On loading_screen the code steps one frame at a time. The banner is open and the
		// interstitial object exists, then the banner is closed, then GuardsLevel loads.
		g.Run("click WorldButton", "click LevelSlot1", "click PlayLevelButton");
		Assert.Equal("loading_screen", Application.loadedLevelName);
		g.Run("frames 1");
		Assert.False(BannerAdsManager.IsBannerClosed);
		Assert.NotNull(GameObject.Find("GoogleMobileAdInterstitial"));
		g.Run("frames 1");
		Assert.True(BannerAdsManager.IsBannerClosed);
		g.Run("frames 1");
		Assert.Equal("GuardsLevel", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuPlayCreditsOptionsAndSoundPrefsKeptAfterARestart()
	{
		using var g = new Game();
		ToMenu(g);
		// The sky rotation is read before Options opens. It must have turned 1.5 seconds later.
		Quaternion qSky = GameObject.Find("sky").transform.rotation;
		g.Run("click OptionsButton", "seconds 1.5", "where FxButton", "where OptionsButton");
		Assert.NotEqual(qSky, GameObject.Find("sky").transform.rotation);
		// Opening Options slides FxButton to y -200 and turns OptionsButton 90 degrees in z.
		// Closing brings FxButton back to the origin.
		Assert.Contains("FxButton at (0.0, -200.0, 0.0)", g.Printed());
		Assert.Contains("OptionsButton at (0.0, 0.0, 0.0) rotation (0.0, 0.0, 90.0)", g.Printed());
		g.Run("click MusicButton", "click FxButton", "click OptionsButton", "seconds 1.5", "where FxButton");
		Assert.Contains("FxButton at (0.0, 0.0, 0.0)", g.Printed());
		// After a restart, music and effects stay off from the saved prefs. Clicking music brings
		// it back to 0.5.
		g.Restart();
		ToMenu(g);
		string sShown = g.Shown();
		Assert.Contains("MusicButton: [musica_off]", sShown);
		Assert.Contains("FxButton: [audio_fx_off]", sShown);
		Assert.Contains("audio AudioSpeaker: MAINTHEME volume 0 playing", sShown);
		Assert.Contains("audio SoundEffect: - volume 0\n", sShown);
		g.Run("click MusicButton");
		Assert.Contains("audio AudioSpeaker: MAINTHEME volume 0.5 playing", g.Shown());
		To(g, "CreditsGameScreen", "click CreditsButton");
		To(g, "MainMenuScreen", "click BackButton");
		To(g, "LevelSelectionScreen", "click PlayButton");
		g.NoErrors();
	}

	[Fact]
	public void WorldSelectionNextPrevNamesUnlockedCountsAndTheEmptyWorld()
	{
		using var g = new Game();
		ToLevels(g);
		string sShown = g.Shown();
		// The Castle world shows 3 of its 12 levels open.
		Assert.Contains("WorldButton: [world_castle]\n  NextWorldButton: [next]\n  WorldName: \"Castle\"\n  WorldLevels: \"3/12\"", sShown);
		// The second Next click is refused because the last world has no active Next button. Crypt
		// shows 0/0.
		g.Run("click NextWorldButton", "click NextWorldButton");
		sShown = g.Shown();
		Assert.Contains("[refused] NextWorldButton is not active", g.Printed());
		Assert.Contains("WorldButton: [world_crypt]\n  PrevWorldButton: [prev]\n  WorldName: \"Crypt\"\n  WorldLevels: \"0/0\"", sShown);
		// A world with no levels shows "available soon" and neither slots nor page buttons.
		g.Run("click WorldButton");
		sShown = g.Shown();
		Assert.Contains("AvailableSoonLabel: \"available soon\"", sShown);
		Assert.DoesNotContain("LevelSlot1", sShown);
		Assert.DoesNotContain("PageButton", sShown);
		g.Run("click BackToWorldsButton", "click PrevWorldButton");
		Assert.Contains("NextWorldButton: [next]\n  WorldName: \"Castle\"", g.Shown());
		To(g, "MainMenuScreen", "click HomeButton");
		g.NoErrors();
	}

	[Fact]
	public void LevelListInPagesOfNineWithLocksTrophiesAndDetails()
	{
		using var g = new Game();
		// A CryptLevel record for world 2 is added to the saved level list, so that world gets one
		// level.
		g.RestartWithData("</LEVELS>", "<LEVEL Name=\"CryptLevel\" World=\"2\" Unlocked=\"1\" Cost=\"0\" BestTime=\"999999\" RupeeTaken=\"0\" RupeeInLevel=\"3\" EnemiesKilled=\"0\" EnemiesInLevel=\"2\" StealthThropy=\"0\" /></LEVELS>");
		// Loading the changed data lets level 1 of world 1 be given a record and saved before the
		// restart.
		WorldGameLevelManager.InitWorldGameLevel();
		GameLevelInfo cLevel = WorldGameLevelManager.GetWorldProperties(1).GetGameLevelAt(0);
		// 75.25 seconds shows as "01:15:250", with 3 of 3 coins and the stealth trophy.
		cLevel.MyBestTimeInSeconds = 75.25f;
		cLevel.NumberOfRupeeTaken = 3;
		cLevel.StealthThropy = true;
		WorldGameLevelManager.SaveLevelInformation(cLevel);
		g.Restart();
		ToLevels(g);
		g.Run("click WorldButton");
		string sShown = g.Shown();
		// The kill trophy is drawn black, since none of the level's 2 enemies were killed.
		Assert.Contains("LevelSlot1: [level]\n  LevelSlot1/LevelNumberLabel: \"1\"\n  LevelSlot1/RupeeThropy: [rupee_thropy]\n  LevelSlot1/KillThropy: [kill_thropy] RGBA(0.00, 0.00, 0.00, 1.00)\n  LevelSlot1/StealthThropy: [stealth_thropy]\n", sShown);
		Assert.Contains("LevelSlot3: [level]", sShown);
		// Nine slots fill a page: slot 9 is locked, and there is a Next button but no Prev.
		Assert.Contains("LevelSlot9: [level_locked]\n  LevelSlot9/UnlockLabel: \"unlock\"\n  NextPageButton: [next]", sShown);
		Assert.DoesNotContain("PrevPageButton", sShown);
		g.Run("click NextPageButton");
		sShown = g.Shown();
		// The second page holds the last 3 of 12 levels. Slot 3 is locked, and there is no slot 4
		// and no Next button.
		Assert.Contains("LevelSlot3: [level_locked]", sShown);
		Assert.DoesNotContain("LevelSlot4", sShown);
		Assert.DoesNotContain("NextPageButton", sShown);
		g.Run("click PrevPageButton", "click LevelSlot1");
		sShown = g.Shown();
		Assert.Contains("LevelNameLabel: \"level 1\"\n  BestTimeLabel: \"01:15:250\"\n  RupeeIcon: [rupee_icon]\n  RupeeIcon/Description: \"3/3\"\n  KillIcon: [kill_icon]\n  KillIcon/Description: \"0/2\"\n  StealthIcon: [stealth_icon]", sShown);
		Assert.Contains("PlayLevelButton", sShown);
		g.Run("click BackToLevelsButton", "click LevelSlot6");
		sShown = g.Shown();
		Assert.Contains("BestTimeLabel: \"--:--:--\"", sShown);
		// A locked level shows no time, its cost (2500 for level 6) and a buy button.
		Assert.Contains("CostLabel: \"2500\"\n  BuyLevelButton: [buy]", sShown);
		// The added CryptLevel fills slot 1 of world 2, with no page buttons.
		g.Run("click BackToLevelsButton", "click NextPageButton", "click BackToWorldsButton", "click NextWorldButton", "click WorldButton");
		sShown = g.Shown();
		Assert.Contains("LevelSlot1: [level]", sShown);
		Assert.DoesNotContain("PrevPageButton", sShown);
		g.NoErrors();
	}

	[Fact]
	public void BuyingALevelTakesCoinsAndKeepsItOpenAfterARestart()
	{
		using var g = new Game();
		ToLevels(g);
		// Buying level 4 takes 500 coins down to 200. The 2.5 seconds let the purchase finish, and
		// after a restart the coins and 4/12 remain.
		g.Run("click WorldButton", "click LevelSlot4", "click BuyLevelButton", "seconds 2.5");
		Assert.Equal(200, UserPropertiesManager.Coins);
		Assert.Contains("LevelSlot4: [level]", g.Shown());
		Assert.Contains("CoinsLabel: \"200 coins\"", g.Shown());
		g.Restart();
		ToLevels(g);
		string sShown = g.Shown();
		Assert.Contains("CoinsLabel: \"200 coins\"", sShown);
		Assert.Contains("WorldLevels: \"4/12\"", sShown);
		g.Run("click WorldButton");
		Assert.Contains("LevelSlot4: [level]", g.Shown());
		g.NoErrors();
	}

	[Fact]
	public void BuyingIsRefusedWhenCoinsAreShort()
	{
		using var g = new Game();
		ToLevels(g);
		// Level 5 costs 2000, more than the 500 held, so the buy leaves it unbought.
		g.Run("click WorldButton", "click LevelSlot5", "click BuyLevelButton", "seconds 2.5");
		Assert.Contains("CostLabel: \"2000\"\n  BuyLevelButton: [buy]", g.Shown());
		To(g, "ShopGameScreen", "click ShopButton");
		// Putting the second ability into slot 3 brings up a refusal with only a cancel button.
		// Coins and slot stay as they were.
		g.Run("click AbilitiesButton", "click Entry2", "click PowerUpSlot3");
		string sShown = g.Shown();
		Assert.Contains("Background/Label: \"You don't have enough money!\"\n  BtnCancel: [cancel]", sShown);
		Assert.DoesNotContain("BtnConfirm", sShown);
		g.Run("click BtnCancel");
		Assert.Equal(500, UserPropertiesManager.Coins);
		Assert.True(BuyableObjectsFactory.Slot3.IsEmpty);
		To(g, "MainMenuScreen", "click BackButton", "click BackButton");
		g.NoErrors();
	}

	[Fact]
	public void PlayingABoughtLevelLoadsTheSceneNamedInTheDataAndSavesItsOwnRecord()
	{
		using var g = new Game();
		ToLevels(g);
		// Level 4 loads GuardsLevel2. After finishing it, GuardsLevel keeps 999999 and the
		// GuardsLevel2 record no longer does, so the time goes to the bought level's own record.
		g.Run("click WorldButton", "click LevelSlot4", "click BuyLevelButton", "seconds 2.5", "click LevelSlot4", "click PlayLevelButton");
		g.RunUntilScene("GuardsLevel2", 1);
		g.Play();
		LevelTests.RunToTheEnd(g);
		string sData = g.SavedData();
		Assert.Matches("Name=\"GuardsLevel\"[^>]*BestTime=\"999999\"", sData);
		Assert.DoesNotMatch("Name=\"GuardsLevel2\"[^>]*BestTime=\"999999\"", sData);
	}

	[Fact]
	public void ShopListsDetailsBuysEquipsReleasesAndKeepsItAfterARestart()
	{
		using var g = new Game();
		// 5500 added to the default 500 gives the 6000 shown, saved before the restart so the shop
		// reads it.
		UserPropertiesManager.InitUserPropertiesManager();
		UserPropertiesManager.AddCoins(5500);
		UserPropertiesManager.SaveUserPropertiesOnFile();
		g.Restart();
		ToShop(g);
		string sShown = g.Shown();
		Assert.Contains("CoinsLabel: \"6000\"", sShown);
		Assert.Contains("Entry1: [powerup_speed]\n  Entry1/Label: \"Speed potion\"\n  Entry1/CostIcon: [coin]\n  Entry1/CostIcon/Label: \"100\"", sShown);
		Assert.Contains("Entry3/Label: \"Invisibility potion\"", sShown);
		Assert.DoesNotContain("Entry4", sShown);
		// Choosing Entry1, then a slot, shows its details and a confirm dialog. Cancel leaves the
		// slot empty.
		g.Run("click Entry1", "click PowerUpSlot3");
		sShown = g.Shown();
		Assert.Contains("TitleLabel: \"Speed potion\"\n  DescriptionLabel: \"Run faster for a while.\"\n  Icon: [powerup_speed]", sShown);
		Assert.Contains("Background/Label: \"Are you sure?\"\n  BtnConfirm: [confirm]\n  BtnCancel: [cancel]", sShown);
		g.Run("click BtnCancel");
		Assert.Contains("PowerUpSlot3: [empty_slot]", g.Shown());
		// Confirming into slot 3 costs 100 (6000 to 5900). Slot 1 stays empty after the second
		// confirm.
		g.Run("click PowerUpSlot3", "click BtnConfirm", "click PowerUpSlot1", "click BtnConfirm");
		sShown = g.Shown();
		Assert.Contains("CoinsLabel: \"5900\"", sShown);
		Assert.Contains("PowerUpSlot1: [empty_slot]", sShown);
		Assert.Contains("PowerUpSlot3: [powerup_speed]", sShown);
		g.Run("click AbilitiesButton");
		sShown = g.Shown();
		Assert.Contains("Entry1/Label: \"Light boots\"\n  Entry2: [ability_speed_plus]\n  Entry2/Label: \"Wind boots\"\n  Entry2/CostIcon: [coin]", sShown);
		// Both abilities are put into slots 1 and 2. Slot 2's dialog reads "Are you sure?!", and
		// after a restart the coins are 900 (5900 minus 5000).
		g.Run("click Entry1", "click PowerUpSlot1", "click BtnConfirm", "click Entry2", "click PowerUpSlot2");
		Assert.Contains("Background/Label: \"Are you sure?!\"", g.Shown());
		g.Run("click BtnConfirm", "click PowerUpSlot2", "click BtnConfirm");
		g.Restart();
		ToShop(g);
		g.Run("click AbilitiesButton", "click Entry1");
		sShown = g.Shown();
		Assert.Contains("CoinsLabel: \"900\"", sShown);
		// An owned ability no longer shows its cost, while the potions list still shows prices.
		Assert.DoesNotContain("Entry2/CostIcon", sShown);
		Assert.Contains("PowerUpSlot1: [ability_speed]", sShown);
		Assert.Contains("PowerUpSlot2: [ability_speed_plus]", sShown);
		Assert.Contains("PowerUpSlot3: [powerup_speed]", sShown);
		g.Run("click PowerUpsButton");
		Assert.Contains("Entry1/CostIcon: [coin]\n  Entry1/CostIcon/Label: \"100\"", g.Shown());
		To(g, "MainMenuScreen", "click HomeButton");
		g.NoErrors();
	}

	[Fact]
	public void ShopReadsADataFileWithMoreItemsThanEntriesDecimalsAndAnAbilityItCantBuildUnderACommaCulture()
	{
		using var g = new Game();
		// The culture is restored in finally, so it-IT does not stay set for other code even if an
		// assertion throws.
		CultureInfo cCulture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("it-IT");
		try
		{
			string sPotion = "<POWERUP id=\"N\" Type=\"OT_POWERUP_USABLE\" TypeID=\"PPU_SPEEDUP\" Name=\"Quick potion\" Description=\"-\" Cost=\"50\" Unlocked=\"0\" SpriteName=\"powerup_speed\" Duration=\"7.5\" Power=\"25\" />";
			string sAbility = "<POWERUP id=\"8\" Type=\"OT_POWERUP_PERMANENT\" TypeID=\"PPU_SILENCE\" Name=\"Soft soles\" Description=\"-\" Cost=\"300\" Unlocked=\"0\" SpriteName=\"ability_silence\" Duration=\"0\" Power=\"0\" SilentPerc=\"50\" />";
			// Two potions with ids 6 and 7 and an ability with id 8 are added. Duration "7.5" must
			// still parse as 7.5 under the comma culture.
			g.RestartWithData("</POWERUPS>", sPotion.Replace("\"N\"", "\"6\"") + sPotion.Replace("\"N\"", "\"7\"") + sAbility + "</POWERUPS>");
			ToShop(g);
			Assert.Contains("Entry4/Label: \"Quick potion\"", g.Shown());
			// UsablePowerUps[3] is the fourth potion, the first one added.
			Assert.Equal(7.5f, ((PowerUpUsable)BuyableObjectsFactory.UsablePowerUps[3]).Duration);
			g.Run("click AbilitiesButton");
			// The added ability does not appear as a third abilities entry.
			Assert.DoesNotContain("Entry3", g.Shown());
			g.NoErrors();
		}
		finally
		{
			CultureInfo.CurrentCulture = cCulture;
		}
	}

	[Fact]
	public void BannerHiddenOnTheMenuShownOnLevelSelectionHiddenForTheLevelAd()
	{
		using var g = new Game();
		ToMenu(g);
		Assert.Contains("banner: hidden", g.Shown());
		To(g, "LevelSelectionScreen", "click PlayButton");
		Assert.Contains("banner: shown", g.Shown());
		To(g, "MainMenuScreen", "click HomeButton");
		Assert.Contains("banner: hidden", g.Shown());
		To(g, "LevelSelectionScreen", "click PlayButton");
		// The banner is shown on level selection and hidden by the loading screen before
		// BansheeLevel.
		To(g, "BansheeLevel", "click WorldButton", "click LevelSlot3", "click PlayLevelButton");
		Assert.Contains("[log] Banner shown\n[scene] loading_screen\n[log] Banner hidden\n[scene] BansheeLevel", g.Printed());
	}
}
