// Guards and other enemies, played through the host: the knight is moved with the touch stick
// (a touch anchors it at (300,300); 130 px runs, 50 px sneaks), the attack is a touch on the right quarter.
// Layout: host/Scenes/GuardsLevel.cs.
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class EnemyTests
{
	/** Frames until iText is printed (from now on), at most iMaxSeconds. */
	static void RunUntil(Game g, string iText, float iMaxSeconds)
	{
		int iFrom = g.Host.Output.Count;
		for (int i = 0; i < iMaxSeconds * 30 && !g.Printed(iFrom).Contains(iText); i++) g.Host.Frames(1);
		Assert.Contains(iText, g.Printed(iFrom));
	}

	/** The stick pushed by (iDx, iDy) pixels (up is +z, right +x) for iSeconds each leg, then let go. */
	static void Stick(Game g, params (int iDx, int iDy, float iSeconds)[] iLegs)
	{
		g.Run("touch 300 300", "frames 1");
		foreach (var l in iLegs) g.Run("touch " + (300 + l.iDx) + " " + (300 + l.iDy), "seconds " + l.iSeconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
		g.Run("untouch", "frames 1");
	}


	/** From the start, round the inner wall by the left way, to z 16.5 and then to x iX. */
	static void ToGuardWall(Game g, float iX)
	{
		Stick(g, (-130, 0, 2), (0, 130, 3.04f), (130, 0, (iX + 10.8f) / 5.4f));
	}

	[Fact]
	public void GuardsPatrolSeeTheKnightChaseAndCatchHimThenGameOverReplayAndMenu()
	{
		using var g = new Game();
		g.StartLevel("GuardsLevel");
		g.Play();
		Vector3 vStart = Pos("Skeleton1");
		Stick(g, (-130, 0, 2), (0, 130, 1.5f), (130, 0, 3.75f));
		Assert.True(Pos("Skeleton1").z > vStart.z + 5, "Skeleton1 walks its patrol path");
		RunUntil(g, "PATROLINGPOINTREACHED", 5);
		Vector3 vWait = Pos("Skeleton1");
		g.Run("seconds 1.5");
		Assert.Equal(vWait, Pos("Skeleton1"));
		// seen from the patrol coming back: the alarm shakes and zooms the camera, then the guards chase him
		Vector3 vCamera = Pos("Main Camera");
		RunUntil(g, "AllarmGameState::Init()", 10);
		g.Run("seconds 0.4");
		Assert.True(Pos("Main Camera").y < vCamera.y - 1, "the camera zooms in");
		RunUntil(g, "ChasingGameState::Init()", 1);
		string sShown = g.Shown();
		Assert.Contains("ChasingPanel: [chasing]", sShown);
		// no more attacking once seen: the button goes and a touch on it does nothing
		Assert.DoesNotContain("AttackButton", sShown);
		g.Run("touch 900 300", "frames 1", "untouch");
		RunUntil(g, "GameOverSceneGameState::Init()", 5);
		Assert.DoesNotContain("GPM_ATTACKFROMPLAYER", g.Printed());
		g.Run("seconds 1");
		Assert.Contains("FadeTexture at (x:0, y:0, width:960, height:640) colour RGBA(0.00, 0.00, 0.00, 1.00)", g.Shown());
		RunUntil(g, "ProtagonistDieGameState::Init()", 2);
		Assert.Contains("GameOverPanel: [game_over]\n  ReplayButton: [replay]\n  MenuButton: [menu]", g.Shown());

		// replay; then the alarm pickup sets the alarm off, Skeleton2 comes round its wall by the patrol point PPointW
		g.Run("click ReplayButton");
		Assert.Equal("GuardsLevel", Application.loadedLevelName);
		g.Run("touch 400 300", "frames 2", "untouch");
		RunUntil(g, "SneakingGameState::Init()", 15);
		int iFrom = g.Host.Output.Count;
		Stick(g, (-130, 0, 2), (0, 130, 2.4f), (130, 0, 0.8f));
		Assert.False(GameObject.Find("MalusAllarm"));
		Assert.Contains("AllarmGameState::Init()", g.Printed(iFrom));
		RunUntil(g, "ChasingGameState::Init()", 2);
		g.Run("seconds 0.5");
		Assert.True(Pos("Skeleton2").x < -4.5 && Pos("Skeleton2").z > 19, "Skeleton2 heads for PPointW: " + Pos("Skeleton2"));
		RunUntil(g, "ProtagonistDieGameState::Init()", 10);
		g.Run("click MenuButton");
		g.RunUntilScene("LevelSelectionScreen", 5);
		g.NoErrors();
	}

	[Fact]
	public void RunningNearAGuardStartsTheWarningHeWalksRoundToWhereTheKnightWasWaitsAndGoesBack()
	{
		using var g = new Game();
		g.StartLevel("GuardsLevel");
		g.Play();
		ToGuardWall(g, -2.5f);
		int iFrom = g.Host.Output.Count;
		g.Run("touch 300 300", "frames 1", "touch 300 430", "seconds 0.8");
		Assert.Contains("WarningGameState::Init()", g.Printed(iFrom));
		Assert.Contains("WarningPanel: [warning]", g.Shown());
		Vector3 vHeard = Pos("Protagonist");
		g.Run("touch 430 250", "seconds 1.3", "untouch", "frames 1");
		// no straight way through GuardWall: round its west end by PPointW (x -7), to the spot, and back the same way
		RunUntil(g, "GPM_WARNINGENDED", 1);
		Assert.DoesNotContain("WarningPanel", g.Shown());
		g.Run("seconds 2");
		Assert.True(Pos("Skeleton2").x < -6 && Pos("Skeleton2").z > 19, "round the wall: " + Pos("Skeleton2"));
		RunUntil(g, "GPM_ENEMYREACHEDSUSPECTEDPOS", 5);
		Assert.True((Pos("Skeleton2") - vHeard).magnitude < 1, "where the knight was: " + Pos("Skeleton2"));
		g.Run("seconds 1.5");
		Assert.True((Pos("Skeleton2") - vHeard).magnitude < 1, "waits there");
		RunUntil(g, "GPM_ENEMYREACHEDSUSPECTEDPOS_END", 1);
		g.Run("seconds 2");
		Assert.True(Pos("Skeleton2").x < -6, "back round the wall: " + Pos("Skeleton2"));
		RunUntil(g, "GPM_SUSPECTENDED", 5);
		Assert.Equal("(-2.5, 0.0, 21.0) (0.0, 180.0, 0.0)", Pos("Skeleton2") + " " + GameObject.Find("Skeleton2").transform.eulerAngles);
		Assert.DoesNotContain("GPM_ALLARM", g.Printed());
		g.NoErrors();
	}

	[Fact]
	public void TheAttackTouchNearAGuardKillsItAndFarFromGuardsKillsNothing()
	{
		using var g = new Game();
		g.StartLevel("GuardsLevel");
		g.Play();
		g.Run("touch 900 300", "frames 1", "untouch", "seconds 1", "key A", "seconds 1");
		Assert.Equal(2, g.Printed().Split('\n').Count(l => l.Contains("GPM_ATTACKFROMPLAYEROVER"))); // the A key attacks too
		Assert.DoesNotContain("GPM_PLAYERHITENEMY", g.Printed());
		Assert.DoesNotContain("GPM_ALLARM", g.Printed());
		// behind Skeleton2: run by at 4.5, sneak up to 2.5 from its back, strike
		Stick(g, (-130, 0, 2), (0, 130, 4.7f), (130, 0, 1.54f), (0, -50, 1.23f));
		g.Run("touch 900 300", "frames 1", "untouch");
		RunUntil(g, "EnemyHittenGameState::Init()", 1);
		g.Run("frames 1");
		Assert.Contains("clip idle_morte", Where(g, "Skeleton2"));
		Assert.Contains("HitEnemyFeedback at (-2.5, 2.0, 21.0)", Where(g, "HitEnemyFeedback"));
		RunUntil(g, "GPM_ENEMYDEADANIMATION_END", 1);
		Assert.False(GameObject.Find("Skeleton2"));
		Assert.True(GameObject.Find("Skeleton1"));
		Assert.Contains("audio SoundEffect: GUARDDIED", g.Shown());
		// to the end of the level: one of two killed
		Stick(g, (-130, 0, 1.7f), (0, 130, 1.6f));
		RunUntil(g, "OutroLevelGameState::DeInit()", 10);
		Assert.Contains("KillsIcon: [kill_icon]\n  Label: \"1/2\"", g.Shown());
		g.NoErrors();
	}

	static string Where(Game g, string iName)
	{
		int iFrom = g.Host.Output.Count;
		g.Run("where " + iName);
		return g.Printed(iFrom);
	}

	[Fact]
	public void AfterTheAlarmTheEyeCameraLooksAtTheKnightTheBansheeScreamsAndFollowsTheJellyFishStays()
	{
		using var g = new Game();
		g.StartLevel("BansheeLevel");
		g.Play();
		Vector3 vBanshee = Pos("Banshee"), vJelly = Pos("JellyFish");
		Assert.Equal(270, GameObject.Find("EyeCamera").transform.eulerAngles.y, 1);
		// into the eye camera's sight
		Stick(g, (-130, 0, 2), (0, 130, 1.8f), (130, 0, 0.8f));
		RunUntil(g, "ChasingGameState::Init()", 2);
		Vector3 vLook = Pos("Protagonist") - Pos("EyeCamera");
		Assert.True(Vector3.Angle(GameObject.Find("EyeCamera").transform.forward, vLook) < 5, "the eye camera looks at the knight");
		RunUntil(g, "GPM_ENEMYSCREAM_ON", 5);
		Assert.True((Pos("Banshee") - Pos("Protagonist")).magnitude < (vBanshee - Pos("Protagonist")).magnitude - 5, "the banshee came");
		g.Run("frames 1");
		Assert.Contains("clip idle_urlo", Where(g, "Banshee"));
		// the scream holds the knight still, though he pushes the stick
		Vector3 vKnight = Pos("Protagonist");
		g.Run("touch 300 300", "frames 1", "touch 170 300", "seconds 0.5");
		Assert.Equal(vKnight, Pos("Protagonist"));
		Assert.Contains("clip fear", Where(g, "PALADINO"));
		// then it follows him again, and screams when he stops
		RunUntil(g, "GPM_ENEMYSCREAM_OFF", 1);
		Vector3 vBefore = Pos("Banshee");
		g.Run("seconds 1", "untouch");
		Assert.True(Pos("Protagonist").x < vKnight.x - 3, "he runs off");
		Assert.True(Pos("Banshee").x < vBefore.x - 3, "the banshee follows: " + Pos("Banshee"));
		RunUntil(g, "GPM_ENEMYSCREAM_ON", 3);
		Assert.Equal(vJelly, Pos("JellyFish"));
		g.NoErrors();
	}

	// the rules the guards rest on: a wall hides the knight from a guard's cone; the hearing range
	[Fact]
	public void AWallBetweenHidesTheKnightInsideTheConeAndRoundItsEndHeIsSeen()
	{
		using var g = new Game();
		g.StartLevel("GuardsLevel");
		g.Play();
		ToGuardWall(g, -2.5f);
		Stick(g, (0, 50, 1.2f));
		g.Run("seconds 1.5");
		Assert.Equal(18, Pos("Protagonist").z, 0);
		Assert.DoesNotContain("GPM_ALLARM", g.Printed());
		Stick(g, (-50, 0, 2.5f), (0, 50, 1));
		Assert.Contains("AllarmGameState::Init()", g.Printed());
		g.NoErrors();
	}

	[Fact]
	public void SilenceNarrowsTheHearingAPuddleWidensItAndLeavingItRestoresIt()
	{
		using var g = new Game();
		g.StartLevel("GuardsLevel");
		g.Play();
		g.Run("click PowerUpSlot2");
		// silent, 3 from Skeleton2 (as near as the warning test's run): not heard
		ToGuardWall(g, -2.5f);
		Stick(g, (0, 130, 1.5f));
		Assert.True((Pos("Protagonist") - Pos("Skeleton2")).magnitude < 3, "within the usual range");
		Assert.DoesNotContain("HEARSOMETHING", g.Printed());
		// out of reach (4.5) till the potion ends, back to the wall
		Stick(g, (0, -50, 1));
		RunUntil(g, "GPM_POWERUPSILENCEEND", 5);
		Stick(g, (0, 50, 1.2f));
		// on the puddle and off to 3.6 from the guard: not heard; back on the puddle: heard
		Stick(g, (-50, 0, 1.1f), (50, 0, 2.3f), (0, 130, 1.5f));
		Assert.InRange((Pos("Protagonist") - Pos("Skeleton2")).magnitude, 3.2f, 4.4f);
		Assert.Contains("GPM_PLAYER_ON_PUDDLE", g.Printed());
		Assert.Contains("GPM_PLAYER_OFF_PUDDLE", g.Printed());
		Assert.DoesNotContain("HEARSOMETHING", g.Printed());
		Stick(g, (-50, 0, 2.5f));
		Assert.InRange((Pos("Protagonist") - Pos("Skeleton2")).magnitude, 3.2f, 4.4f);
		g.Run("touch 300 300", "frames 1", "touch 300 430");
		RunUntil(g, "GPM_HEARSOMETHING", 1);
		// off the puddle while the warning lasts: the warning still ends for the guard that heard
		g.Run("touch 430 300", "seconds 0.25", "untouch", "seconds 1.5");
		string sLog = g.Printed();
		Assert.True(sLog.IndexOf("GPM_PLAYER_OFF_PUDDLE", sLog.IndexOf("GPM_HEARSOMETHING")) < sLog.IndexOf("GPM_WARNINGENDED"));
		g.NoErrors();
	}
}
