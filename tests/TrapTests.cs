// Traps, door and power-ups through the host, on the lanes of host/Scenes/TrapsLevel.cs:
// the knight runs left to the border (x -13), up the way round to a lane's z, then right to its trap.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class TrapTests
{
	static bool Playing() { return Status().CurrentState == GameplayStatus.GAMEPLAYSTATUS.GMS_SNEAKING; }
	static bool GameOver() { return GameObject.Find("GameOverPanel") != null; }
	static Material Armour() { return GameObject.Find("paladino").renderer.materials[1]; }
	static string Label(string iName) { return GameObject.Find(iName).GetComponent<UILabel>().text; }

	/** The stick pushed iDx, iDy pixels (a run) until iDone or the knight no longer plays. */
	static void Walk(Game g, int iDx, int iDy, Func<bool> iDone)
	{
		// Unlike Push, the finger stays down until iDone holds or the knight stops sneaking, for
		// at most 10 seconds, and is then lifted.
		g.Run("touch 300 300", "frames 1", "touch " + (300 + iDx) + " " + (300 + iDy));
		Until(g, () => iDone() || !Playing(), 10);
		g.Run("untouch", "frames 1");
	}

	static void ToLane(Game g, float iZ, float iX)
	{
		// Goes left past x -13, up until z is within 0.1 of iZ, then right past iX.
		Walk(g, -100, 0, () => Pos("Protagonist").x < -13);
		Walk(g, 0, 100, () => Pos("Protagonist").z > iZ - 0.1f);
		Walk(g, 100, 0, () => Pos("Protagonist").x > iX);
	}

	static string Spikes(string iTrap)
	{
		float y = GameObject.Find(iTrap + "/Spikes").transform.localPosition.y;
		// The spikes' local y gives the state: below -0.02 is off, below 0.04 is warning, anything
		// higher is on.
		return y < -0.02f ? "off" : y < 0.04f ? "warning" : "on";
	}

	/** Dead: the game over menu within iSeconds, then Replay starts the level again. */
	static void DiesThenReplays(Game g, string iMessage, float iSeconds)
	{
		// Waits for the game over panel, checks the printed state request, and replays from the
		// start.
		Until(g, GameOver, iSeconds);
		Assert.Contains("ChangeState Request: " + iMessage, g.Printed());
		g.Run("click ReplayButton");
		Assert.Equal("TrapsLevel", Application.loadedLevelName);
		g.Play();
	}

	[Fact]
	public void SpikesIntervalSpikesAxeBombAndFallEachKillIntoTheGameOverMenu()
	{
		using var g = new Game();
		g.StartLevel("TrapsLevel");
		g.Play();
		List<string> lCycle = new List<string> { Spikes("SpikeTrapInterval1") };
		// Over 165 frames a state is added only when it differs from the last one, so repeats
		// collapse into the sequence on, warning, off, warning.
		for (int i = 0; i < 165; i++, g.Host.Frames(1))
			if (lCycle.Last() != Spikes("SpikeTrapInterval1")) lCycle.Add(Spikes("SpikeTrapInterval1"));
		Assert.Equal("on warning off warning", string.Join(" ", lCycle));
		Assert.Equal("(-3.9, 0.2, 26.5)", Pos("FlyPlane1").ToString()); // the turned platform went to FlyPoint1 (x -2), waited and comes back

		ToLane(g, 9, -5.3f);
		// On the z 9 lane the code waits for the warning and steps off past x -3.8 before the
		// spikes rise. Stepping back onto them kills.
		Until(g, () => Spikes("SpikeTrap1") == "warning", 0.6f);
		Walk(g, 100, 0, () => Pos("Protagonist").x > -3.8f);
		Until(g, () => Spikes("SpikeTrap1") == "on", 2);
		Assert.True(Playing(), "who left the trap is spared");
		Walk(g, -100, 0, () => Pos("Protagonist").x < -5.2f);
		Until(g, () => !Playing(), 3);
		Assert.Equal("on", Spikes("SpikeTrap1"));
		DiesThenReplays(g, "GPM_SPIKEHITPLAYER", 3);

		// Standing on the z 16 lane's trap kills within 6 seconds.
		ToLane(g, 16, -5.6f);
		DiesThenReplays(g, "GPM_SPIKEHITPLAYER", 6);

		ToLane(g, 19.5f, -7.7f);
		Until(g, () => !Playing(), 15);
		Assert.Equal("BombExplotion", GameObject.Find("AnimationFeedback").renderer.material.mainTexture.name);
		Assert.InRange(Vector3.Distance(Pos("FlyingBomb1"), Pos("Protagonist")), 1.7f, 2); // caught on the edge of its radius, 2
		DiesThenReplays(g, "GPM_SPIKEBOMBHITPLAYER", 3);

		// n marks the output count, so Printed(n) reads only what this last run prints.
		int n = g.Host.Output.Count;
		ToLane(g, 26.5f, -6.7f);
		Until(g, () => Status().CurrentState == GameplayStatus.GAMEPLAYSTATUS.GMS_FALLGAMEOVERSCENE, 1);
		Until(g, GameOver, 3);
		Assert.Contains("GPM_PLAYER_FALL", g.Printed(n));
		g.NoErrors();
	}

	[Fact]
	public void ActionButtonStopsTheTimerShowsTheDoorLoweredAndResumes()
	{
		using var g = new Game();
		g.StartLevel("TrapsLevel");
		g.Play();
		ToLane(g, 23, -6);
		Assert.True(Pos("Protagonist").x > -8, "the trap button passed on the way (x -9) opens no door");
		// Reaching the z 23 lane at x -6 starts the door presentation.
		Assert.Equal(GameplayStatus.GAMEPLAYSTATUS.GMS_OPENDOORPRESENTATION, Status().CurrentState);
		float fStartX = Pos("Main Camera").x;
		string sTime = Label("TimerLabel");
		// The button's gradient child is removed and the button sinks to about y -0.2. The camera
		// pans to x over 2.5 at z 16.5 to 17.1, and the door drops below -2.3 while the timer
		// stays put.
		Until(g, () => GameObject.Find("ActionButton1/gradiente_pulsante_porta") == null, 2);
		Assert.InRange(Pos("ActionButton1").y, -0.25f, -0.15f);
		Until(g, () => Pos("Main Camera").x > 2.5f, 5);
		Assert.InRange(Pos("Main Camera").z, 16.5f, 17.1f);
		Until(g, () => Pos("Door1").y < -2.3f, 3);
		Assert.Equal(sTime, Label("TimerLabel"));
		// Play resumes with the camera within 0.06 of its start x. The timer runs again, and the
		// knight can walk on.
		Until(g, Playing, 6);
		Assert.InRange(Pos("Main Camera").x - fStartX, -0.06f, 0.06f);
		g.Run("seconds 1");
		Assert.NotEqual(sTime, Label("TimerLabel"));
		float fX = Pos("Protagonist").x;
		Walk(g, 100, 0, () => Pos("Protagonist").x > fX + 1);
		g.NoErrors();
	}

	[Fact]
	public void SlotPowerUpsTakeEffectCountDownEndEmptyTheirSlotsAndTheLevelEndSavesThem()
	{
		using var g = new Game();
		// The saved Slot3 is changed from 0 to 3, so all three slots hold an item.
		g.RestartWithData("Slot3=\"0\"", "Slot3=\"3\"");
		g.StartLevel("GuardsLevel");
		g.Play();
		HearProtagonistAIBehaviour cHear = GameObject.Find("Skeleton1").GetComponent<HearProtagonistAIBehaviour>();
		ConeDetection[] aCones = { GameObject.Find("Skeleton1").GetComponent<ConeDetection>(), GameObject.Find("Skeleton2").GetComponent<ConeDetection>() };
		// Run10 returns how far a 100 pixel push left moves the knight in 10 frames.
		Func<float> Run10 = () =>
		{
			float x = Pos("Protagonist").x;
			g.Run("touch 300 300", "frames 1", "touch 200 300", "frames 10", "untouch", "frames 1");
			return x - Pos("Protagonist").x;
		};

		// Slot 1 starts a countdown at 10, a yellow outline and a faster run: 2.6 to 2.8 units in
		// 10 frames, against 1.7 to 1.9 afterwards.
		g.Run("click PowerUpSlot1");
		Assert.Equal("10", Label("PowerUpSlot1/CountDown"));
		Assert.Equal(Color.yellow, Armour().Properties["_OutlineColor"]);
		Assert.InRange(Run10(), 2.6f, 2.8f);
		Assert.Equal("Outlined/Diffuse", Armour().shader.name);
		// Clicking the running slot again does not restart it. The countdown reads 9 and the speed
		// message is printed once.
		g.Run("seconds 0.7", "click PowerUpSlot1");
		Assert.Equal("9", Label("PowerUpSlot1/CountDown"));
		Assert.Single(g.Printed().Split('\n'), l => l.Contains("GPM_POWERUPSPEEDTAKEN"));

		// Slot 2 sets the skeleton's hearing range to 0 and slot 3 disables both cones.
		g.Run("click PowerUpSlot2", "click PowerUpSlot3");
		Assert.Equal(0, cHear.m_fRange);
		Assert.All(aCones, c => Assert.False(c.enabled));
		Assert.Equal("8", Label("PowerUpSlot3/CountDown"));

		// After 10.5 more seconds every effect has ended. Slots are empty, hearing is back to 10,
		// the cones are on and the normal shader returns.
		g.Run("seconds 10.5");
		string sShown = g.Shown();
		for (int i = 1; i <= 3; i++) Assert.Contains("PowerUpSlot" + i + ": [empty_slot]\n  PowerUpSlot" + i + "/CountDown: \"\"", sShown);
		Assert.Equal(10, cHear.m_fRange);
		Assert.All(aCones, c => Assert.True(c.enabled));
		Assert.Equal("Reflective/Specular", Armour().shader.name);
		Assert.InRange(Run10(), 1.7f, 1.9f);
		float fX = Pos("Protagonist").x;
		// A 40 pixel push for one second sneaks 1.5 to 1.7 units.
		g.Run("touch 300 300", "frames 1", "touch 260 300", "seconds 1", "untouch", "frames 1");
		Assert.InRange(fX - Pos("Protagonist").x, 1.5f, 1.7f);

		Walk(g, -100, 0, () => Pos("Protagonist").x < -13);
		Walk(g, 0, 100, () => GameObject.Find("LevelCompletedPanel") != null);
		// Finishing the level saves all three slots as 0.
		Until(g, () => g.SavedData().Contains("Slot1=\"0\" Slot2=\"0\" Slot3=\"0\""), 10);
		g.NoErrors();
	}

	[Fact]
	public void PickupsSendTheirPercentageBlinkBeforeTheirEndAndEndWhileHidden()
	{
		using var g = new Game();
		g.StartLevel("BansheeLevel");
		g.Play();
		// The speed pickup on the z 16 lane is taken and three frames later its renderer is off.
		// The knight runs fast, 2.6 to 2.8 units in 10 frames.
		ToLane(g, 16, -8.5f);
		Assert.Contains("GPM_POWERUPSPEEDTAKEN", g.Printed());
		g.Run("frames 3");
		Assert.False(GameObject.Find("PowerUpSpeed").renderer.enabled);
		float x = Pos("Protagonist").x;
		g.Run("touch 300 300", "frames 1", "touch 200 300", "frames 10", "untouch", "frames 1");
		Assert.InRange(x - Pos("Protagonist").x, 2.6f, 2.8f);

		// Collects the armour shader names each frame, for at most 120 frames, until iMessage is
		// printed.
		Func<string, HashSet<string>> ShadersUntil = iMessage =>
		{
			HashSet<string> hShaders = new HashSet<string>();
			for (int i = 0; i < 120 && !g.Printed().Contains(iMessage); i++, g.Host.Frames(1)) hShaders.Add(Armour().shader.name);
			return hShaders;
		};
		// Before GPM_POWERUPABOUTTOEND only the outline shader shows. From then until the end both
		// alternate, and afterwards the normal shader stays.
		Assert.Equal(new HashSet<string> { "Outlined/Diffuse" }, ShadersUntil("GPM_POWERUPABOUTTOEND"));
		Assert.Equal(new HashSet<string> { "Outlined/Diffuse", "Reflective/Specular" }, ShadersUntil("GPM_POWERUPSPEEDEND"));
		Assert.Contains("GPM_POWERUPSPEEDEND", g.Printed());
		g.Run("seconds 1");
		Assert.Equal("Reflective/Specular", Armour().shader.name);
		Assert.Single(g.Printed().Split('\n'), l => l.Contains("GPM_POWERUPSPEEDTAKEN"));

		ToLane(g, 24, -8.5f);
		// The z 24 lane's pickup turns off the eye camera's cone, which is enabled again 5.5
		// seconds later.
		Assert.False(GameObject.Find("EyeCamera").GetComponent<ConeDetection>().enabled);
		g.Run("seconds 5.5");
		Assert.True(GameObject.Find("EyeCamera").GetComponent<ConeDetection>().enabled);
		g.NoErrors();
	}
}
