// The level scenes: GuardsLevel, TrapsLevel, BansheeLevel, and levels 4 to 12 of the first world on the same three
// layouts, GuardsLevel2, TrapsLevel2, BansheeLevel2, GuardsLevel3 .. BansheeLevel4 (names as in src/Resources/GameData.xml).
// The common skeleton of a level is built here; each level's own objects come from the Populate methods
// written in the other files of this folder.
//
// Layout (world units, y up; the knight goes towards +z, the camera looks at him from -z):
// - GroundPlane at (0,0,15), scale (3,1,4): the floor x -15..15, z -5..35 (a thin BoxCollider at y 0).
//   LevelDescriptor's grid is 30 rows (along x) by 40 columns (along z), one unit a tile:
//   tile (row r, column c) covers x r-15..r-14, z c-5..c-4; its centre is (r-14.5, 0, c-4.5).
// - Walls: 1x2x1 blocks named "Wall" tagged level_wall with a BoxCollider, one per tile (LevelDescriptor marks
//   the tile under each wall's position): the border (x = +-14.5, z = -4.5 and 34.5) and an inner wall across
//   z = 6.5 from x = -8.5 to 13.5 (column 11, rows 6..28). The way round it is the gap x -14..-9 on the left.
// - Protagonist (layer 8) starts at (0,0,-3) and walks to 2 units short of StartPoint (0,0,2), so to (0,0,0).
//   Fly-over: from above EndPoint through MiddlePoint (0,10,18) (tag middle_point) to StartCameraPoint (0,10,-4).
//   EndPoint (-11.5,0,31) (level complete within 2.2 units), EndAnimationPoint (-11.5,0,33), CameraLimit z -10.
// - Coins Rupee1..3 (tag coin) on the left way at (-11.5,0.5,z) for z 0, 14, 24: three in the GuardsLevel layout, two
//   in the others, as the data file counts. HidingPoint (tag hpoint) at (3.5,0,0). Ambient: Fog, TorchLight,
//   TorchFire, Trophy, EndPoint/EndPointRenderer, ViewportCamera; AnimationFeedback for pickup sprites.
// - Kept clear for the start and the way to the end: z < 5 (but the hiding point), the left way x -14..-9 and
//   z > 28. Free for the Populate methods: x -8..14, z 8..28, behind the inner wall; keep enemies' sight
//   (5 units) off the left way. Enemies go on layer 9.
// - GUI: InGameGUI (PowerUpManager, InGameGUIPanel) holds TimerLabel, Tips, PauseButton, PowerUpSlot1..3
//   (child CountDown label), PausePanel, LevelCompletedPanel, GameOverPanel, ChasingPanel, WarningPanel;
//   the panels' buttons are ResumeButton (pause only), ReplayButton, MenuButton, ShopButton, MusicButton, FxButton.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterLevels()
	{
		foreach (string sNumber in new string[] { "", "2", "3", "4" })
		{
			Player.RegisterScene("GuardsLevel" + sNumber, () => { BuildLevel(3); PopulateGuardsLevel(); });
			Player.RegisterScene("TrapsLevel" + sNumber, () => { BuildLevel(2); PopulateTrapsLevel(); });
			Player.RegisterScene("BansheeLevel" + sNumber, () => { BuildLevel(2); PopulateBansheeLevel(); PopulatePowerUpPickups(); });
		}
	}

	/** The skeleton every level shares, with iRupees coins: see the layout above. */
	static void BuildLevel(int iRupees)
	{
		GameObject goLevel = Make("Level");
		GameplayStatus cStatus = goLevel.AddComponent<GameplayStatus>();
		goLevel.AddComponent<LevelDescriptor>();

		GameObject goGround = Make("GroundPlane", null, 0, 0, 15);
		goGround.transform.localScale = new Vector3(3, 1, 4);
		goGround.AddComponent<MeshRenderer>();
		goGround.AddComponent<BoxCollider>().size = new Vector3(10, 0, 10);
		GameObject goWalls = Make("Walls");
		for (int i = 0; i < 40; i++) { LevelWall(goWalls, -14.5f, i - 4.5f); LevelWall(goWalls, 14.5f, i - 4.5f); }
		for (int i = 0; i < 28; i++) { LevelWall(goWalls, i - 13.5f, -4.5f); LevelWall(goWalls, i - 13.5f, 34.5f); }
		for (int i = 0; i < 23; i++) LevelWall(goWalls, i - 8.5f, 6.5f);

		// il cavaliere: PALADINO porta le animazioni, paladino il renderer con i due materiali
		GameObject goKnight = Make("Protagonist", null, 0, 0, -3);
		goKnight.layer = 8;
		BoxCollider bcKnight = goKnight.AddComponent<BoxCollider>();
		bcKnight.center = new Vector3(0, 1, 0);
		bcKnight.size = new Vector3(1, 2, 1);
		goKnight.AddComponent<AudioSource>();
		goKnight.AddComponent<AnalogControl>();
		goKnight.AddComponent<ProtagonistControl>();
		goKnight.AddComponent<ProtagonistState>().m_aAudioSources = new AudioClip[] { new AudioClip { name = "sneak" }, new AudioClip { name = "run" }, new AudioClip { name = "attack" } };
		GameObject goModel = Make("PALADINO", goKnight);
		Animation anKnight = goModel.AddComponent<Animation>();
		foreach (string sClip in new string[] { "idle_statico", "sneak", "walk", "run", "attack", "fear", "idle_morte" }) anKnight.AddClip(sClip);
		Make("paladino", goModel).AddComponent<MeshRenderer>().materials = new Material[] { new Material { name = "paladino_body" }, new Material { name = "paladino_armour", shader = Shader.Find("Reflective/Specular") } };

		Make("StartPoint", null, 0, 0, 2);
		Make("StartCameraPoint", null, 0, 10, -4);
		Make("MiddlePoint", null, 0, 10, 18, "middle_point");
		GameObject goEnd = Make("EndPoint", null, -11.5f, 0, 31);
		Make("EndPointRenderer", goEnd, 0, 1, 0).AddComponent<MeshRenderer>().gameObject.AddComponent<EndPointRendererAnimation>();
		Make("EndAnimationPoint", null, -11.5f, 0, 33);
		Make("CameraLimit", null, 0, 0, -10);

		GameObject goCamera = MainCamera(0, 12, -8);
		goCamera.transform.eulerAngles = new Vector3(45, 0, 0);
		InGameGUISystem cGUISystem = goCamera.AddComponent<InGameGUISystem>();
		goCamera.AddComponent<DefaultInGameCamera>().m_Target = goKnight;
		goCamera.AddComponent<CameraFade>();

		GameObject goGUI = Make("InGameGUI");
		PowerUpManager cPowerUps = goGUI.AddComponent<PowerUpManager>();
		InGameGUIPanel cPanel = goGUI.AddComponent<InGameGUIPanel>();
		cGUISystem.m_guiTimerLabel = Label("TimerLabel", goGUI, "00:00:000").gameObject;
		cGUISystem.m_guiTipsSprite = Sprite("Tips", goGUI, "tips").gameObject;
		cGUISystem.m_guiTipsSprite.SetActive(false);
		Button("PauseButton", goGUI, cStatus, "OnPauseButtonClick", "pause");
		SlotPowerUp[] aSlots = { BuyableObjectsFactory.Slot1, BuyableObjectsFactory.Slot2, BuyableObjectsFactory.Slot3 };
		UILabel[] aCountDowns = new UILabel[3];
		GameObject[] aSlotButtons = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// lo slot mostra l'oggetto equipaggiato, finché SetSlotEmpty non lo svuota
			GameObject goSlot = aSlotButtons[i] = Make("PowerUpSlot" + (i + 1), goGUI);
			goSlot.AddComponent<UISprite>().spriteName = aSlots[i].IsEmpty ? "empty_slot" : aSlots[i].BuyableObjectAttached.SpriteNameIcon;
			SlotObjectSelection cSlot = goSlot.AddComponent<SlotObjectSelection>();
			cSlot.m_enSlot = (SlotObjectSelection.SLOTNUM)i;
			goSlot.AddComponent<UIButton>().onClick.Add(new EventDelegate(cSlot, "OnBuyableObjectSelected"));
			aCountDowns[i] = Label("CountDown", goSlot);
		}
		cGUISystem.m_goPowerUpSlot1 = aSlotButtons[0];
		cGUISystem.m_goPowerUpSlot2 = aSlotButtons[1];
		cGUISystem.m_goPowerUpSlot3 = aSlotButtons[2];
		cPowerUps.m_uiSlotLabel1 = aCountDowns[0];
		cPowerUps.m_uiSlotLabel2 = aCountDowns[1];
		cPowerUps.m_uiSlotLabel3 = aCountDowns[2];

		GameObject goPause = cGUISystem.m_guiPausePanel = Sprite("PausePanel", goGUI, "pause_window").gameObject;
		Label("BestTimeLabel", goPause);
		Label("ResultDescription", Sprite("EnemyKilledIcon", goPause, "kill_icon").gameObject);
		for (int i = 1; i <= 3; i++) Sprite("RupeeTaken" + i, goPause, "coin_off");
		Sprite("StealthThropyIcon", goPause, "stealth_off");
		Button("ResumeButton", goPause, cStatus, "OnPauseButtonClick", "resume");
		Button("ReplayButton", goPause, cPanel, "OnReplayLevelClick", "replay");
		Button("MenuButton", goPause, cPanel, "OnBackToMainMenuClick", "menu");
		Button("ShopButton", goPause, cPanel, "OnGoToShopClick", "shop");
		cPanel.m_guiMusicButton = Button("MusicButton", goPause, cPanel, "OnMusicButtonClick", "musica_on");
		cPanel.m_guiFxButton = Button("FxButton", goPause, cPanel, "OnFxButtonClick", "audio_fx_on");
		goPause.SetActive(false);

		GameObject goDone = cGUISystem.m_guiLevelCompletedPanel = Make("LevelCompletedPanel", goGUI);
		GameObject goBackground = Sprite("Background", goDone, "level_completed").gameObject;
		Label("CoinsTakenLabel", Make("MyCoinsTaken", goBackground));
		Label("TimeLabel", Sprite("BestTimeIcon", goBackground, "time_icon").gameObject);
		TweenScale twRecord = Label("NewRecordLabel", goBackground, "new record").gameObject.AddComponent<TweenScale>();
		twRecord.from = Vector3.zero;
		twRecord.enabled = false;
		for (int i = 1; i <= 3; i++) Sprite("RupeeTaken" + i, goBackground, "coin_off");
		Label("Label", Sprite("KillsIcon", goBackground, "kill_icon").gameObject);
		Sprite("StealthThropyTakenIcon", goBackground, "stealth_off");
		LevelEndButtons(goDone, cStatus);
		goDone.SetActive(false);
		GameObject goGameOver = cGUISystem.m_guiGameOverPanel = Sprite("GameOverPanel", goGUI, "game_over").gameObject;
		LevelEndButtons(goGameOver, cStatus);
		goGameOver.SetActive(false);
		(cGUISystem.m_guiChasingPanel = Sprite("ChasingPanel", goGUI, "chasing").gameObject).SetActive(false);
		(cGUISystem.m_guiWarningPanel = Sprite("WarningPanel", goGUI, "warning").gameObject).SetActive(false);

		// monete del livello, tante quante ne conta GameData.xml, e il punto dove nascondersi
		float[] aCoinZ = { 0, 14, 24 };
		for (int i = 0; i < iRupees; i++)
		{
			GameObject goCoin = Make("Rupee" + (i + 1), null, -11.5f, 0.5f, aCoinZ[i], "coin");
			goCoin.AddComponent<MeshRenderer>();
			TakeableObjectAnimation cCoin = goCoin.AddComponent<TakeableObjectAnimation>();
			cCoin.m_enType = TakeableObjectAnimation.TAKEABLETYPE.TT_RUPEE;
			cCoin.m_fRotationSpeed = 90;
			Make("fake_AO", goCoin, 0, -0.5f, 0).AddComponent<FakeAOBehaviour>();
		}
		GameObject goHide = Make("HidingPoint", null, 3.5f, 0, 0, "hpoint");
		BoxCollider bcHide = goHide.AddComponent<BoxCollider>();
		bcHide.center = new Vector3(0, 1, 0);
		bcHide.size = new Vector3(1, 2, 1);
		goHide.AddComponent<HidingPointBehaviour>();

		// animazioni d'ambiente
		GameObject goFog = Make("Fog", null, 0, 3, 15);
		goFog.AddComponent<MeshRenderer>();
		goFog.AddComponent<FogAnimation>().m_fSpeed = 0.05f;
		Make("TorchLight", null, -13, 3, 6.5f).AddComponent<LightVibration>();
		GameObject goFire = Make("TorchFire", null, -13, 2, 6.5f);
		goFire.AddComponent<MeshRenderer>();
		goFire.AddComponent<SpriteStripBehaviour>().m_fSpritesNumbers = 4;
		Make("Trophy", null, -9.5f, 1, 33).AddComponent<PowerUpObjectAnimation>();
		UIViewport cViewport = Make("ViewportCamera", null, 0, 20, 0).AddComponent<Camera>().gameObject.AddComponent<UIViewport>();
		cViewport.sourceCamera = goCamera.GetComponent<Camera>();
		cViewport.topLeft = Make("ViewportTopLeft", null, -3, 0, 4).transform;
		cViewport.bottomRight = Make("ViewportBottomRight", null, 3, 0, 0).transform;
		Make("AnimationFeedback").AddComponent<MeshRenderer>().gameObject.AddComponent<SpriteAnimationFeedback>();
	}

	static void LevelWall(GameObject iParent, float iX, float iZ)
	{
		GameObject go = Make("Wall", iParent, iX, 1, iZ, "level_wall");
		go.transform.localScale = new Vector3(1, 2, 1);
		go.AddComponent<BoxCollider>();
	}

	/** Replay, back to the level list and shop, as the level completed and game over panels offer them. */
	static void LevelEndButtons(GameObject iPanel, GameplayStatus iStatus)
	{
		Button("ReplayButton", iPanel, iStatus, "OnReplayLevelClick", "replay");
		Button("MenuButton", iPanel, iStatus, "OnBackToMainMenuClick", "menu");
		Button("ShopButton", iPanel, iStatus, "OnGoToShopClick", "shop");
	}

	// guards, puddles, alarm pickup, banshee, eye camera, jellyfish (GuardsLevel.cs)
	static partial void PopulateGuardsLevel();
	static partial void PopulateBansheeLevel();
	// traps, door, power-up pickups (TrapsLevel.cs)
	static partial void PopulateTrapsLevel();
	static partial void PopulatePowerUpPickups();
}
