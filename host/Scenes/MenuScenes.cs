// The scenes before a level: logo, story intro (with the AudioSpeaker kept across scenes), loading the user data,
// the loading screen, main menu, credits, world and level selection, shop. Each holds only the objects, names,
// components and wiring the scripts look up; sprite names are placeholders named after what the code sets.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Each builder is stored under the name Player.LoadScene takes; the GameHost constructor loads
	/// "PresentationLogoScreen" straight after RegisterAll, so that name must be registered here.
	/// </summary>
	static void RegisterMenus()
	{
		Player.RegisterScene("PresentationLogoScreen", BuildLogoScreen);
		Player.RegisterScene("PresentationIntroStoryScreen", BuildStoryIntroScreen);
		// These two screens need nothing but one object carrying their behaviour.
		Player.RegisterScene("LoadingUserDataScreen", () => Make("LoadingUserData").AddComponent<LoadingUserDataBehaviour>());
		Player.RegisterScene("loading_screen", () => Make("Loading").AddComponent<GUILoadingBehaviour>());
		Player.RegisterScene("MainMenuScreen", BuildMainMenuScreen);
		// The BackButton is a root object, and its click runs OnClickBackToHomeClick on the
		// CreditsGUI behaviour, which is created first so the button can target it.
		Player.RegisterScene("CreditsGameScreen", () => Button("BackButton", null, Make("CreditsGUI").AddComponent<CreditsGameScreenGUI>(), "OnClickBackToHomeClick", "back"));
		Player.RegisterScene("LevelSelectionScreen", BuildLevelSelectionScreen);
		Player.RegisterScene("ShopGameScreen", BuildShopScreen);
	}

	static void BuildLogoScreen()
	{
		PresentationLogoGUIManager cLogo = Make("LogoGUI").AddComponent<PresentationLogoGUIManager>();
		// The container, with a UIWidget, has to exist before the Logo sprite is made, because the
		// sprite is parented to it.
		cLogo.m_iLogoSpriteContainer = Make("LogoContainer").AddComponent<UIWidget>().gameObject;
		cLogo.m_goLogoSprite = Sprite("Logo", cLogo.m_iLogoSpriteContainer, "logo_studio").gameObject;
	}

	static void BuildStoryIntroScreen()
	{
		// The music AudioSource sits on AudioSpeaker and the effects one on its SoundEffect child;
		// MusicManager is added only after both exist.
		GameObject goSpeaker = Make("AudioSpeaker");
		goSpeaker.AddComponent<AudioSource>();
		Make("SoundEffect", goSpeaker).AddComponent<AudioSource>();
		goSpeaker.AddComponent<MusicManager>();
		StoryIntroPresentation cStory = Make("StoryIntro").AddComponent<StoryIntroPresentation>();
		// The story sprite is a child of the scroll view, and the presentation is given both
		// objects.
		cStory.m_goScrollView = Make("StoryScrollView").AddComponent<UIScrollView>().gameObject;
		cStory.m_goContainer = Sprite("StoryText", cStory.m_goScrollView, "story_intro").gameObject;
	}

	static void BuildMainMenuScreen()
	{
		// The menu manager and its presentation share the camera object, which MainCamera tags
		// "MainCamera".
		GameObject goCamera = MainCamera();
		MainMenuGUIManager cMenu = goCamera.AddComponent<MainMenuGUIManager>();
		goCamera.AddComponent<MainMenuPresentation>();
		// sky and smoke carry no components; only their names are given.
		Make("sky");
		Make("smoke");
		Button("PlayButton", null, cMenu, "OnPlayButtonClick", "play");
		Button("CreditsButton", null, cMenu, "OnCreditsButtonClick", "credits");
		ScrollOptionMenu cOptions = Make("OptionsMenu").AddComponent<ScrollOptionMenu>();
		// The options button is a child of OptionsMenu and also has it as its click target; its
		// TweenRotation toward 90 degrees on z starts disabled, so nothing turns until the tween
		// is enabled.
		cOptions.m_goButtonShower = Button("OptionsButton", cOptions.gameObject, cOptions, "OnButtonClick", "options");
		TweenRotation cRotation = cOptions.m_goButtonShower.AddComponent<TweenRotation>();
		cRotation.to = new Vector3(0, 0, 90);
		cRotation.enabled = false;
		cOptions.m_goSoundButton = OptionEntry("MusicButton", cOptions, "OnMusicButtonClick", "musica_on");
		cOptions.m_goFxButton = OptionEntry("FxButton", cOptions, "OnFxButtonClick", "audio_fx_on");
		// OnSoundButtonClick has no button: it would write the music button's sprite (m_goSoundButton) and save nothing
		cOptions.m_goEntries = new GameObject[] { cOptions.m_goSoundButton, cOptions.m_goFxButton };
	}

	/** An option button that slides out of the options button (ScrollOptionMenu plays its tween). */
	static GameObject OptionEntry(string iName, ScrollOptionMenu iMenu, string iMethod, string iSprite)
	{
		// Each entry is parented to the options menu and calls its handler on the ScrollOptionMenu
		// itself.
		GameObject goEntry = Button(iName, iMenu.gameObject, iMenu, iMethod, iSprite);
		// The tween starts disabled, so the entry stays where it is until the menu enables it.
		goEntry.AddComponent<TweenPosition>().enabled = false;
		return goEntry;
	}

	/** A button whose handler is a behaviour of type T on the button itself. */
	static T SelfButton<T>(string iName, GameObject iParent, string iMethod, string iSprite = "") where T : MonoBehaviour
	{
		// Unlike Button, a UISprite is always added here, with an empty name by default.
		GameObject go = Make(iName, iParent);
		go.AddComponent<UISprite>().spriteName = iSprite;
		// T is added before the UIButton so the EventDelegate has its target; the caller gets the
		// behaviour back, not the object.
		T cTarget = go.AddComponent<T>();
		go.AddComponent<UIButton>().onClick.Add(new EventDelegate(cTarget, iMethod));
		return cTarget;
	}

	static void BuildLevelSelectionScreen()
	{
		// The selection manager lives on the main camera, and every reference below is handed to
		// it.
		WorldAndLevelSelectionGUIManager cGUI = MainCamera().AddComponent<WorldAndLevelSelectionGUIManager>();
		cGUI.m_guiUserLevelLabel = Label("UserLevelLabel", null).gameObject;
		cGUI.m_guiUserCoins = Label("CoinsLabel", null).gameObject;
		Button("ShopButton", null, cGUI, "OnGoToShopClick", "shop");
		Button("FacebookButton", null, cGUI, "OnFacebookButtonClick", "facebook");
		Button("WebsiteButton", null, cGUI, "OnWebsiteButtonClick", "website");

		GameObject goWorlds = cGUI.m_guiWorldSelectionGroup = Make("WorldSelection");
		// With "" rather than null, Button still adds a UISprite, with an empty name; the same
		// object is kept both as a button and as the world texture.
		cGUI.m_guiWorldTextureSprite = Button("WorldButton", goWorlds, cGUI, "OnWorldSelectedClick", "");
		cGUI.m_guiButtonNext = Button("NextWorldButton", goWorlds, cGUI, "OnNextButtonClick", "next");
		cGUI.m_guiButtonPrev = Button("PrevWorldButton", goWorlds, cGUI, "OnPrevButtonClick", "prev");
		// At start only the next-world arrow shows.
		cGUI.m_guiButtonPrev.SetActive(false);
		cGUI.m_guiWorldLabelName = Label("WorldName", goWorlds).gameObject;
		cGUI.m_guiWorldLabelLevels = Label("WorldLevels", goWorlds).gameObject;
		Button("HomeButton", goWorlds, cGUI, "OnGoBackToMainMenuClick", "home");

		GameObject goLevels = cGUI.m_guiLevelSelectionGroup = Make("LevelSelection");
		cGUI.m_guiLevelsSlots = new GameObject[9];
		// The slot count follows the array's length: nine objects, named LevelSlot1 to LevelSlot9.
		for (int i = 0; i < cGUI.m_guiLevelsSlots.Length; i++)
		{
			// Every slot holds children with the same names, so Show prints them led by their
			// parent, for example "LevelSlot3/LevelNumberLabel", and click takes that same form.
			GameObject goSlot = cGUI.m_guiLevelsSlots[i] = SelfButton<LevelSelectedClick>("LevelSlot" + (i + 1), goLevels, "OnLevelSelectedClick").gameObject;
			Label("LevelNumberLabel", goSlot);
			Sprite("RupeeThropy", goSlot, "rupee_thropy");
			Sprite("KillThropy", goSlot, "kill_thropy");
			Sprite("StealthThropy", goSlot, "stealth_thropy");
			Label("UnlockLabel", goSlot, "unlock");
		}
		cGUI.m_guiBtnLevelListNextPage = Button("NextPageButton", goLevels, cGUI, "OnNextPageClick", "next");
		cGUI.m_guiBtnLevelListPrevPage = Button("PrevPageButton", goLevels, cGUI, "OnPrevPageClick", "prev");
		cGUI.m_guiAvailableSoonLabel = Label("AvailableSoonLabel", goLevels, "available soon").gameObject;
		cGUI.m_guiButtonBack = Button("BackToWorldsButton", goLevels, cGUI, "OnBackToWorldSelectionClick", "back");
		// Levels and details are built active and then hidden, which leaves only the world group
		// showing at start.
		goLevels.SetActive(false);

		GameObject goDetails = cGUI.m_guiLevelDetailGroup = Make("LevelDetails");
		cGUI.m_guiLevelNameLabel = Label("LevelNameLabel", goDetails).gameObject;
		cGUI.m_guiMyBestTimeLabel = Label("BestTimeLabel", goDetails).gameObject;
		cGUI.m_guiLevelRupeeIcon = Sprite("RupeeIcon", goDetails, "rupee_icon").gameObject;
		// Two children are named "Description"; they are told apart as "RupeeIcon/Description" and
		// "KillIcon/Description".
		Label("Description", cGUI.m_guiLevelRupeeIcon);
		cGUI.m_guiLevelEnemiesKilledIcon = Sprite("KillIcon", goDetails, "kill_icon").gameObject;
		Label("Description", cGUI.m_guiLevelEnemiesKilledIcon);
		// The stealth icon gets no sprite name.
		cGUI.m_guiLevelStealthIcon = Sprite("StealthIcon", goDetails).gameObject;
		Button("BackToLevelsButton", goDetails, cGUI, "OnBackToLevelSelectionClick", "back");
		// The unlocked and locked views are separate children of the details group, one holding
		// the play button and the other the cost and buy button.
		cGUI.m_guiUnlockedView = Make("UnlockedView", goDetails);
		Button("PlayLevelButton", cGUI.m_guiUnlockedView, cGUI, "OnPlayLevelClick", "play");
		cGUI.m_guiLockedView = Make("LockedView", goDetails);
		cGUI.m_guiLevelCostIcon = Sprite("CostIcon", cGUI.m_guiLockedView, "coin").gameObject;
		Label("CostLabel", cGUI.m_guiLevelCostIcon);
		Button("BuyLevelButton", cGUI.m_guiLockedView, cGUI, "OnBuyLevelClick", "buy");
		cGUI.m_guiUnlockedAnimationView = Sprite("UnlockAnimation", goDetails, "unlocked").gameObject;
		goDetails.SetActive(false);
	}

	static void BuildShopScreen()
	{
		ShopGUIManager cShop = MainCamera().AddComponent<ShopGUIManager>();
		cShop.m_goCoinsLabel = Label("CoinsLabel", null).gameObject;
		Button("PowerUpsButton", null, cShop, "OnShowPowerUpClick", "powerups");
		Button("AbilitiesButton", null, cShop, "OnShowAbilitiesClick", "abilities");
		Button("BackButton", null, cShop, "OnBackClickButton", "back");
		Button("HomeButton", null, cShop, "OnGoToMainMenuScreenClick", "home");
		Button("FacebookButton", null, cShop, "OnFacebookButtonClick", "facebook");

		cShop.m_goEntriesGroup = Make("Entries");
		// Four entries, named Entry1 to Entry4, each with its own BuyableObjectSelection
		// behaviour.
		cShop.m_aEntriesSlot = new GameObject[4];
		for (int i = 0; i < cShop.m_aEntriesSlot.Length; i++)
		{
			GameObject goEntry = cShop.m_aEntriesSlot[i] = SelfButton<BuyableObjectSelection>("Entry" + (i + 1), cShop.m_goEntriesGroup, "OnBuyableObjectSelected").gameObject;
			Label("Label", goEntry);
			// Both the entry and its cost icon hold a child named "Label", so the shown names are
			// "Entry1/Label" and "CostIcon/Label".
			Label("Label", Sprite("CostIcon", goEntry, "coin").gameObject);
		}

		// dettagli: l'oggetto scelto e gli slot in cui comprarlo o equipaggiarlo
		GameObject goDetails = cShop.m_goEntryDetails = Make("EntryDetails");
		cShop.m_goEntryTitle = Label("TitleLabel", goDetails).gameObject;
		cShop.m_goEntryDescriptionLabel = Label("DescriptionLabel", goDetails).gameObject;
		cShop.m_goEntrySpriteIcon = Sprite("Icon", goDetails).gameObject;
		cShop.m_goEntryCost = Sprite("CostIcon", goDetails, "coin").gameObject;
		Label("Label", cShop.m_goEntryCost);
		// These share names with the in-level power-up slots, but those live in another scene.
		cShop.m_goSlot1 = ShopSlot("PowerUpSlot1", goDetails, SlotObjectSelection.SLOTNUM.SLOT_1);
		cShop.m_goSlot2 = ShopSlot("PowerUpSlot2", goDetails, SlotObjectSelection.SLOTNUM.SLOT_2);
		cShop.m_goSlot3 = ShopSlot("PowerUpSlot3", goDetails, SlotObjectSelection.SLOTNUM.SLOT_3);
		goDetails.SetActive(false);

		cShop.m_goWindowsMessage = Make("WindowsMessage");
		GameObject goBackground = Sprite("Background", cShop.m_goWindowsMessage, "window").gameObject;
		Label("Label", goBackground);
		Button("BtnConfirm", goBackground, cShop, "OnConfirmButtonClick", "confirm");
		Button("BtnCancel", goBackground, cShop, "OnCancelButtonClick", "cancel");
		// The confirm/cancel window is built under its background and starts hidden.
		cShop.m_goWindowsMessage.SetActive(false);
	}

	static GameObject ShopSlot(string iName, GameObject iParent, SlotObjectSelection.SLOTNUM iSlot)
	{
		// Each slot starts with the "empty_slot" sprite and a label reading "empty"; the slot
		// number is set only after the behaviour has been added.
		SlotObjectSelection cSlot = SelfButton<SlotObjectSelection>(iName, iParent, "OnBuyableObjectSelected", "empty_slot");
		cSlot.m_enSlot = iSlot;
		Label("Label", cSlot.gameObject, "empty");
		return cSlot.gameObject;
	}
}
