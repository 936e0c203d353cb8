// Test helpers: a fresh data folder per test, the host started on it, and reading what it printed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game : IDisposable
{
	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "program-test-" + Guid.NewGuid().ToString("N"));
	public GameHost Host;

	public Game()
	{
		Directory.CreateDirectory(DataPath);
		Environment.SetEnvironmentVariable("PROGRAM_DATA_PATH", DataPath);
		Restart();
	}

	/** A new start of the host on the same saved data, with the host's controller argument. */
	public GameHost Restart(string iController = null)
	{
		Host = new GameHost(null, iController);
		return Host;
	}

	public void Run(params string[] iCommands) { Host.Run(iCommands); }

	/** A new start on the shipped data with iOld changed to iNew, e.g. a slot's power-up. */
	public void RestartWithData(string iOld, string iNew)
	{
		string sData = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "GameData.xml"));
		File.WriteAllText(Path.Combine(DataPath, "GameData.xml"), sData.Replace(iOld, iNew));
		Restart();
	}

	/** The game's saved data file as it stands now. */
	public string SavedData() { return File.ReadAllText(Path.Combine(DataPath, "GameData.xml")); }

	/** Runs frames until the scene is loaded, at most iMaxSeconds of game. */
	public void RunUntilScene(string iScene, float iMaxSeconds = 30)
	{
		for (int i = 0; i < iMaxSeconds * 30 && Application.loadedLevelName != iScene; i++) Host.Frames(1);
		Assert.Equal(iScene, Application.loadedLevelName);
	}

	/** Through the story (a tap), the data loading and the main menu into level iName by the loading screen; its first frame run. */
	public void StartLevel(string iName)
	{
		RunUntilScene("PresentationIntroStoryScreen");
		Run("touch 400 300", "frames 1", "untouch");
		RunUntilScene("MainMenuScreen");
		GUILoadingBehaviour.GoToScene(iName, false);
		RunUntilScene(iName);
		Host.Frames(1);
	}

	/** Frames until iDone holds, at most iMaxSeconds of game. */
	public static void Until(Game g, Func<bool> iDone, float iMaxSeconds)
	{
		for (int i = 0; i < iMaxSeconds * 30 && !iDone(); i++) g.Host.Frames(1);
		Assert.True(iDone());
	}

	public static GameplayStatus Status() { return GameObject.Find("Level").GetComponent<GameplayStatus>(); }
	public static Vector3 Pos(string iName) { return GameObject.Find(iName).transform.position; }

	/** In a level: the tips tapped away, then the fly-over until the knight can sneak. */
	public void Play()
	{
		Run("frames 1", "touch 600 300", "frames 1", "untouch");
		Until(this, () => Status().CurrentState == GameplayStatus.GAMEPLAYSTATUS.GMS_SNEAKING, 10);
	}

	/** What was printed from line iFrom on. */
	public string Printed(int iFrom = 0) { return string.Join("\n", Host.Output.Skip(iFrom)); }

	/** The show command's lines, as a person would read them. */
	public string Shown()
	{
		int n = Host.Output.Count;
		Host.Show();
		return Printed(n);
	}

	public void NoErrors() { Assert.Empty(Player.Errors); }

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("PROGRAM_DATA_PATH", null);
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}
}
