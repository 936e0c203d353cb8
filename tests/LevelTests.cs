// Playing a level through the host, on the layout of host/Scenes/LevelScenes.cs:
// the knight starts at (0,0,0) after the fly-over, the inner wall is at z 6, the way round and the coins are at x -11.5.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class LevelTests
{
	static string Clip() { return GameObject.Find("PALADINO").GetComponent<Animation>().Playing; }

	/** The stick pushed iDx, iDy pixels from where the finger lands, held for iSeconds, then released. */
	static void Push(Game g, int iDx, int iDy, string iSeconds)
	{
		// The first touch sets where the finger lands, and one frame lets it register before the
		// second touch moves it. For example, Push(g, -100, 0, "3") touches (300,300), then
		// (200,300) for 3 seconds, then lifts. The last frame lets the release be handled before
		// the caller reads positions.
		g.Run("touch 300 300", "frames 1", "touch " + (300 + iDx) + " " + (300 + iDy), "seconds " + iSeconds, "untouch", "frames 1");
	}

	/** Runs left to the border by the first coin, then up the way round to the end point, until the statistics show. */
	public static void RunToTheEnd(Game g)
	{
		// Pushes left for 3 seconds to reach the border by the first coin, then up for 7 seconds
		// along the way round at x -11.5.
		Push(g, -100, 0, "3");
		Push(g, 0, 120, "7");
		// Until polls for at most 10 seconds, so callers can read the statistics as soon as this
		// returns.
		Until(g, () => GameObject.Find("LevelCompletedPanel") != null, 10);
	}

	[Fact]
	public void TipsUntilATapThenTheFlyOverAndTheKnightsWalkThenSneakingWithTheTimer()
	{
		using var g = new Game();
		g.StartLevel("GuardsLevel");
		// With no input for two seconds the tips stay up, the timer shows zero and the knight has
		// not left z -3.
		g.Run("seconds 2");
		string sShown = g.Shown();
		Assert.Contains("Tips: [tips]", sShown);
		Assert.Contains("TimerLabel: \"00:00:000\"", sShown);
		Assert.Equal(-3, Pos("Protagonist").z);
		// A tap anywhere dismisses the tips. One second later the camera is still above the end
		// point while the knight has walked about 2 units, to between -1.2 and -0.8.
		g.Run("touch 600 300", "frames 1", "untouch", "seconds 1");
		Assert.DoesNotContain("Tips", g.Shown());
		Assert.True(Pos("Main Camera").z > 20, "the fly-over starts above the end point");
		Assert.InRange(Pos("Protagonist").z, -1.2f, -0.8f);
		Assert.Equal("sneak", Clip());
		// When sneaking begins the walk has ended at about z 0, the start the header describes.
		Until(g, () => Status().CurrentState == GameplayStatus.GAMEPLAYSTATUS.GMS_SNEAKING, 10);
		Assert.InRange(Pos("Protagonist").z, -0.1f, 0.2f);
		// The play position is x 0, 12 units up and 5 units behind the knight along z, within
		// 0.01.
		Assert.True(Vector3.Distance(new Vector3(0, 12, Pos("Protagonist").z - 5), Pos("Main Camera")) < 0.01f, "the camera is at its play position");
		g.Run("seconds 1");
		// The timer counts only from sneaking on, so one second of play reads 0.9 to 1.1. The
		// label must show the same string as CurrentTimeInString.
		Assert.InRange(Status().CurrentTime, 0.9f, 1.1f);
		Assert.Contains("TimerLabel: \"" + Status().CurrentTimeInString + "\"", g.Shown());
		g.NoErrors();
	}

	[Fact]
	public void TouchStickByDefaultTheMouseMovesNothingSneaksRunsStaysOnReleaseStopsAtAWallAndTheCameraFollows()
	{
		using var g = new Game();
		g.StartLevel("GuardsLevel");
		g.Play();
		Vector3 vStart = Pos("Protagonist");
		// With the default touch host, a mouse drag must leave the knight exactly at vStart.
		g.Run("mouse 200 300", "frames 1", "mouse 300 300", "frames 10", "mouseup", "frames 1");
		Assert.Equal(vStart, Pos("Protagonist"));
		// A 40 pixel push sneaks. Two seconds carry the knight from x 0 to between 3.0 and 3.5.
		g.Run("touch 300 300", "frames 1", "touch 340 300", "seconds 2");
		Assert.Equal("sneak", Clip());
		Assert.InRange(Pos("Protagonist").x, 3.0f, 3.5f);
		// Moving the same finger to 120 pixels from the landing point switches to the run without
		// lifting. One more second adds about 5.3 units.
		g.Run("touch 420 300", "seconds 1");
		Assert.Equal("run", Clip());
		Assert.InRange(Pos("Protagonist").x, 8.3f, 8.9f);
		// After release the knight stays exactly where it stopped and goes idle, so nothing keeps
		// moving it.
		g.Run("untouch", "frames 1");
		Vector3 vStop = Pos("Protagonist");
		g.Run("seconds 1");
		Assert.Equal("idle_statico", Clip());
		Assert.Equal(vStop, Pos("Protagonist"));
		// A 120 pixel push up for 3 seconds ends at about z 5, held short of the inner wall at z
		// 6.
		Push(g, 0, 120, "3");
		Assert.InRange(Pos("Protagonist").z, 4.9f, 5.2f);
		Assert.Equal(Vector3.forward, GameObject.Find("Protagonist").transform.forward); // turned to the straight push up
		// The camera matches the knight's x exactly and keeps 5.9 to 6.6 units behind in z.
		Assert.Equal(Pos("Protagonist").x, Pos("Main Camera").x);
		Assert.InRange(Pos("Protagonist").z - Pos("Main Camera").z, 5.9f, 6.6f);
		g.NoErrors();
	}

	[Fact]
	public void MouseAndGamepadMoveTheKnightWhenTheHostStartsWithThem()
	{
		using var g = new Game();
		// Restart("mouse") starts the host with mouse input, so the same drag that moved nothing
		// under touch now runs. One second gives x 5.0 to 5.8.
		g.Restart("mouse");
		g.StartLevel("GuardsLevel");
		g.Play();
		g.Run("mouse 200 300", "frames 1", "mouse 300 300", "seconds 1");
		Assert.Equal("run", Clip());
		g.Run("mouseup", "frames 1");
		Assert.InRange(Pos("Protagonist").x, 5.0f, 5.8f);

		// With the gamepad, axis HL at 0.5 sneaks. One second gives x 1.4 to 1.8, and Fire1 plays
		// the attack clip.
		g.Restart("gamepad");
		g.StartLevel("GuardsLevel");
		g.Play();
		g.Run("axis HL 0.5", "seconds 1");
		Assert.Equal("sneak", Clip());
		g.Run("axis HL 0", "frames 1");
		Assert.InRange(Pos("Protagonist").x, 1.4f, 1.8f);
		g.Run("key Fire1");
		Assert.Equal("attack", Clip());
		g.NoErrors();
	}

	[Fact]
	public void EachCoinIsCountedOnceAndShownAtTheEnd()
	{
		using var g = new Game();
		g.StartLevel("TrapsLevel");
		g.Play();
		// The left run passes the first coin, and the extra second lets the pickup register.
		// Rupee1 is then gone from the scene.
		Push(g, -100, 0, "3");
		g.Run("seconds 1");
		Assert.Equal(1, Status().RupeeTaken);
		Assert.Null(GameObject.Find("Rupee1"));
		// The run to the end takes a second coin, so the count is 2, not 3. This shows the first
		// coin is not counted again, and the third icon stays off.
		RunToTheEnd(g);
		Assert.Equal(2, Status().RupeeTaken);
		Assert.Contains("RupeeTaken1: [coin]\n  RupeeTaken2: [coin]\n  RupeeTaken3: [coin_off]", g.Shown());
		g.NoErrors();
	}

	[Fact]
	public void PauseShowsRecordsStopsTimeTogglesSoundResumesReplaysAndLeavesForMenuOrShop()
	{
		using var g = new Game();
		g.StartLevel("GuardsLevel");
		g.Play();
		g.Run("click PauseButton"); // at once, as the first guard reaches its patrol point: the pause holds
		float fTime = Status().CurrentTime;
		// fTime was read right after the pause, and a second of paused play must not change it.
		// Both sound buttons are clicked off here: the audio lines show volume 0 and both prefs
		// store 0, so their sum is 0.
		g.Run("seconds 1", "click MusicButton", "click FxButton");
		string sShown = g.Shown();
		Assert.Equal(fTime, Status().CurrentTime);
		// A level never finished shows no best time and no coins of 2.
		Assert.Contains("BestTimeLabel: \"--:--:--\"", sShown);
		Assert.Contains("ResultDescription: \"0/2\"", sShown);
		Assert.Contains("RupeeTaken1: [coin_off]", sShown);
		Assert.Contains("StealthThropyIcon: [stealth_off]", sShown);
		Assert.Contains("MusicButton: [musica_off]\n  FxButton: [audio_fx_off]\n  audio AudioSpeaker: SECRETS volume 0 playing\n  audio SoundEffect: LEVELBEGIN volume 0", sShown);
		Assert.Equal(0, PlayerPrefs.GetInt("Music") + PlayerPrefs.GetInt("Fx"));
		// Resume removes the pause panel and time runs again, adding more than 0.9 seconds.
		g.Run("click ResumeButton", "seconds 1");
		Assert.DoesNotContain("PausePanel", g.Shown());
		Assert.True(Status().CurrentTime > fTime + 0.9f);

		// Replay from the pause reloads the scene, which starts again at the tips.
		g.Run("click PauseButton", "click ReplayButton");
		g.RunUntilScene("GuardsLevel", 1);
		g.Run("frames 1");
		Assert.Contains("Tips: [tips]", g.Shown());
		g.Run("touch 600 300", "frames 1", "untouch");
		Until(g, () => Status().CurrentState == GameplayStatus.GAMEPLAYSTATUS.GMS_SNEAKING, 10);
		g.Run("click PauseButton", "click MenuButton");
		g.RunUntilScene("LevelSelectionScreen", 1);

		// A fresh restart lets the shop path start from a newly started level.
		g.Restart();
		g.StartLevel("GuardsLevel");
		g.Play();
		g.Run("click PauseButton", "click ShopButton");
		g.RunUntilScene("ShopGameScreen", 1);
		g.NoErrors();
	}

	[Fact]
	public void LevelCompleteShowsStatisticsAddsAndSavesCoinsAndTheRecordIsSeenInTheLevelList()
	{
		using var g = new Game();
		g.StartLevel("TrapsLevel");
		g.Play();
		RunToTheEnd(g);
		// The printed OutroLevelGameState::Init() line shows that the end state began before the
		// knight walks to the end animation point.
		Assert.Contains("OutroLevelGameState::Init()", g.Printed());
		Assert.True(Vector3.Distance(Pos("Protagonist"), Pos("EndAnimationPoint")) <= 1, "the knight walks on to the end animation point");
		g.Run("seconds 1");
		string sShown = g.Shown();
		Assert.Contains("CoinsTakenLabel: \"525 coins\"", sShown); // 500 + level 5 + record 5 + stealth 5 + 2 coins x 5
		Assert.Contains("TimeLabel: \"" + Status().CurrentTimeInString + "\"\n  NewRecordLabel: \"new record\"", sShown);
		Assert.Contains("Label: \"0/0\"\n  StealthThropyTakenIcon: [stealth_icon]", sShown);
		Assert.Contains("banner: shown", sShown);
		string sData = g.SavedData();
		Assert.Contains("Coins=\"525\"", sData);
		// BestTime must be TimePassed written with a dot, in invariant culture, followed directly
		// by RupeeTaken="2". [^>]* keeps the match, and StealthThropy="1", inside the same
		// element.
		Assert.Matches("Name=\"TrapsLevel\"[^>]*BestTime=\"" + Status().TimePassed.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" RupeeTaken=\"2\"[^>]*StealthThropy=\"1\"", sData);

		g.Run("click MenuButton");
		g.RunUntilScene("LevelSelectionScreen", 1);
		// The level list reads back the saved 525 coins and shows both trophies on LevelSlot2.
		g.Run("click WorldButton", "frames 1");
		sShown = g.Shown();
		Assert.Contains("CoinsLabel: \"525 coins\"", sShown);
		Assert.Contains("LevelSlot2/RupeeThropy: [rupee_thropy]\n", sShown);
		Assert.Contains("LevelSlot2/StealthThropy: [stealth_thropy]\n", sShown);
		g.NoErrors();
	}

	[Fact]
	public void ASlowerReplayKeepsTheBestTimeEarnsNoRecordCoinsPauseShowsTheRecordEmptyAndAbilitySlotsDoNothing()
	{
		using var g = new Game();
		// The saved data is changed so that Slot2 holds 4 instead of 2 before the restart.
		g.RestartWithData("Slot2=\"2\"", "Slot2=\"4\"");
		g.StartLevel("TrapsLevel");
		g.Play();
		RunToTheEnd(g);
		// The best time from this first run is kept as a string to compare after the slower
		// replay.
		string sBest = Status().CurrentGameLevelInfo.MyBestTime;
		g.Run("click ReplayButton");
		g.RunUntilScene("TrapsLevel", 1);
		// Replay lands on the tips again. A tap dismisses them, then the code waits for sneaking.
		g.Run("frames 1", "touch 600 300", "frames 1", "untouch");
		Until(g, () => Status().CurrentState == GameplayStatus.GAMEPLAYSTATUS.GMS_SNEAKING, 10);
		g.Run("click PauseButton");
		// The pause now shows the first run's best time, its two coins and the stealth trophy.
		Assert.Contains("BestTimeLabel: \"" + sBest + "\"\n  EnemyKilledIcon: [kill_icon]\n  ResultDescription: \"0/0\"\n  RupeeTaken1: [coin]\n  RupeeTaken2: [coin]\n  RupeeTaken3: [coin_off]\n  StealthThropyIcon: [stealth_icon]", g.Shown());
		// PowerUpSlot2 holds a permanent ability and PowerUpSlot3 is empty. Three seconds after
		// clicking them both keep their icons and empty countdowns.
		g.Run("click ResumeButton", "click PowerUpSlot2", "click PowerUpSlot3", "seconds 3");
		// an empty slot does nothing, nor does one holding a permanent ability, which stays in it after the level
		Assert.Contains("PowerUpSlot2: [ability_speed]\n  PowerUpSlot2/CountDown: \"\"\n  PowerUpSlot3: [empty_slot]\n  PowerUpSlot3/CountDown: \"\"", g.Shown());
		RunToTheEnd(g);
		// After the level the save still has Slot2="4", so the permanent ability is not used up.
		Assert.Contains("Slot2=\"4\"", g.SavedData());
		g.Run("seconds 1");
		string sShown = g.Shown();
		Assert.Contains("CoinsTakenLabel: \"545 coins\"", sShown); // 525 + level 5 + stealth 5 + 2 coins x 5, no record
		Assert.DoesNotContain("NewRecordLabel", sShown);
		// The replay is slower, so the stored best time string is unchanged.
		Assert.Equal(sBest, Status().CurrentGameLevelInfo.MyBestTime);
		g.NoErrors();
	}

	[Fact]
	public void NearAHidingPointTheKnightTurnsDarkAndBackWhenHeLeaves()
	{
		using var g = new Game();
		g.StartLevel("GuardsLevel");
		g.Play();
		// The armour is the second material of the knight's mesh. Its colour is what the hiding
		// point changes.
		Material mArmour = GameObject.Find("Protagonist/PALADINO/paladino").renderer.materials[1];
		// A 40 pixel push right for 1.4 seconds reaches the hiding point and turns the armour
		// black. Two seconds back left restore white.
		Push(g, 40, 0, "1.4");
		Assert.Equal(Color.black, mArmour.color);
		Push(g, -40, 0, "2");
		Assert.Equal(Color.white, mArmour.color);
		g.NoErrors();
	}

	[Fact]
	public void LevelGridMarksTheWallsAndThePathGoesRoundTheInnerWall()
	{
		using var g = new Game();
		g.StartLevel("TrapsLevel");
		Assert.Equal(30, LevelDescriptor.Rows);
		Assert.Equal(40, LevelDescriptor.Columns);
		// World (0,0,0) maps to grid (15,5) and the end point maps to (3,36).
		Vector2 vFrom = Utils.GetMatrixCoordinates(new Vector3(0, 0, 0)), vTo = Utils.GetMatrixCoordinates(Pos("EndPoint"));
		Assert.Equal(new Vector2(15, 5), vFrom);
		Assert.Equal(new Vector2(3, 36), vTo);
		// Tile (15,11) lies 6 columns ahead of the start, matching the inner wall at z 6 in the
		// header.
		Assert.True(LevelDescriptor.GetTile(15, 11).IsOccupied, "the inner wall is straight ahead");
		Tile[] aPath = LevelDescriptor.GetPath(LevelDescriptor.GetTile(15, 5), LevelDescriptor.GetTile(3, 36));
		// The length is 12 steps in x (15 to 3) plus 31 in y (5 to 36), plus the start tile: 44,
		// the shortest possible.
		Assert.Equal(12 + 31 + 1, aPath.Length); // as short as it can be: the gap lies on the way
		Assert.Equal("Tile:(15,5)", aPath[0].ToString());
		Assert.Equal("Tile:(3,36)", aPath[aPath.Length - 1].ToString());
		// Each step changes exactly one coordinate by one, so the path never moves diagonally.
		for (int i = 1; i < aPath.Length; i++) Assert.Equal(1, Math.Abs(aPath[i].x - aPath[i - 1].x) + Math.Abs(aPath[i].y - aPath[i - 1].y));
		Assert.DoesNotContain(aPath, t => t.IsOccupied);
		// Where the path crosses column 11 its x stays within 1 to 5, which is the gap in the
		// inner wall.
		Assert.All(aPath.Where(t => t.y == 11), t => Assert.InRange(t.x, 1, 5));
		g.NoErrors();
	}

	[Fact]
	public void FogLightFireSpinningItemsAndTheViewportCameraMoveOverTime()
	{
		using var g = new Game();
		g.StartLevel("GuardsLevel");
		// Tips are dismissed and one frame passes before the baselines are read.
		g.Run("touch 600 300", "frames 1", "untouch", "frames 1");
		// Mat and Yaw read an object's renderer material and its world yaw by name.
		Func<string, Material> Mat = iName => GameObject.Find(iName).renderer.material;
		Func<string, float> Yaw = iName => GameObject.Find(iName).transform.eulerAngles.y;
		Vector2 vFog = Mat("Fog").mainTextureOffset, vFire = Mat("TorchFire").mainTextureOffset;
		Vector3 vLight = Pos("TorchLight"), vEnd = GameObject.Find("EndPointRenderer").transform.eulerAngles;
		float fCoin = Yaw("Rupee1"), fTrophy = Yaw("Trophy");
		Rect rView = GameObject.Find("ViewportCamera").camera.rect;
		g.Run("seconds 1");
		// The fog texture offset moves about 0.05 in x per second.
		Assert.InRange(Mat("Fog").mainTextureOffset.x - vFog.x, 0.049f, 0.051f);
		Assert.True(Mat("TorchFire").mainTextureOffset.x >= vFire.x + 3, "a quarter of the strip every 0.06 s");
		Assert.True(Vector3.Angle(GameObject.Find("TorchFire").transform.forward, Pos("Main Camera") - Pos("TorchFire")) < 1, "the fire faces the camera");
		Assert.NotEqual(vLight.x, Pos("TorchLight").x);
		// The torch light moves in x only; its y and z stay exactly as they were.
		Assert.Equal(new Vector3(0, vLight.y, vLight.z), new Vector3(0, Pos("TorchLight").y, Pos("TorchLight").z));
		// Mathf.Repeat wraps the yaw change into 0..360, so a turn past 360 still compares. The
		// coin turns about 90 degrees a second and the trophy about 20.
		Assert.InRange(Mathf.Repeat(Yaw("Rupee1") - fCoin, 360), 89, 91);
		Assert.InRange(Mathf.Repeat(Yaw("Trophy") - fTrophy, 360), 19, 21);
		Assert.NotEqual(vEnd, GameObject.Find("EndPointRenderer").transform.eulerAngles);
		Assert.NotEqual(rView, GameObject.Find("ViewportCamera").camera.rect);
		g.Run("seconds 10");
		// After 11 seconds in all, the torch light is at x -13.5 to -12.5.
		Assert.InRange(Pos("TorchLight").x, -13.5f, -12.5f);
		g.NoErrors();
	}

	[Fact]
	public void BannerHiddenAtTheTipsAndWhileSneakingShownInPause()
	{
		using var g = new Game();
		g.StartLevel("GuardsLevel");
		// The banner is hidden while the tips show, while sneaking, and after Resume, but shown
		// during the pause.
		Assert.Contains("banner: hidden", g.Shown());
		g.Run("touch 600 300", "frames 1", "untouch");
		Until(g, () => Status().CurrentState == GameplayStatus.GAMEPLAYSTATUS.GMS_SNEAKING, 10);
		Assert.Contains("banner: hidden", g.Shown());
		g.Run("click PauseButton");
		Assert.Contains("banner: shown", g.Shown());
		g.Run("click ResumeButton");
		Assert.Contains("banner: hidden", g.Shown());
		g.NoErrors();
	}
}
