// The rules with no scene: coins a finished level earns, the best time as shown, the data file read and saved back.
using System.IO;
using Xunit;

public class DataTests
{
	[Fact]
	public void CoinsOfAFinishedLevelAddEachAchievement()
	{
		Assert.Equal(0, CoinsCalculatorManager.GetCoinsTaken(false, 0, false, 0, false));
		Assert.Equal(5 + 3 * 5 + 5 + 2 * 5 + 5, CoinsCalculatorManager.GetCoinsTaken(true, 3, true, 2, true));
	}

	[Fact]
	public void BestTimeShowsMinutesSecondsMillisecondsOrNoRecord()
	{
		GameLevelInfo lInfo = new GameLevelInfo();
		lInfo.MyBestTimeInSeconds = 999999;
		Assert.Equal("--:--:--", lInfo.MyBestTime);
		lInfo.MyBestTimeInSeconds = 75.25f;
		Assert.Equal("01:15:250", lInfo.MyBestTime);
	}

	[Fact]
	public void EquippedSlotsAndLevelRecordAreReadBackFromTheSavedFile()
	{
		using Game g = new Game();
		// The Game constructor points PROGRAM_DATA_PATH at a new empty temporary folder, so both
		// calls here start without a saved file.
		BuyableObjectsFactory.InitBuyableObject();
		WorldGameLevelManager.InitWorldGameLevel();
		Assert.Equal(1, BuyableObjectsFactory.Slot1.BuyableObjectAttached.ObjectID);
		Assert.True(BuyableObjectsFactory.Slot3.IsEmpty);

		// Moves the item out of slot 1 into slot 3, so the read-back below can tell a saved slot
		// layout from a fresh one.
		BuyableObjectsFactory.Slot3.FillSlot(BuyableObjectsFactory.Slot1.BuyableObjectAttached);
		BuyableObjectsFactory.Slot1.SetEmpty();
		BuyableObjectsFactory.SavePowerUpSlotOnFile();
		GameLevelInfo lLevel = WorldGameLevelManager.GetWorldProperties(1).GetGameLevelAt(0);
		lLevel.MyBestTimeInSeconds = 42.5f;
		lLevel.NumberOfRupeeTaken = 2;
		lLevel.StealthThropy = true;
		WorldGameLevelManager.SaveLevelInformation(lLevel);
		// The slot save and the level save both land in this one file.
		Assert.True(File.Exists(Path.Combine(g.DataPath, "GameData.xml")));

		// Restart builds a new host on the same folder; calling both Init methods again makes the
		// asserts below check what was read from the file.
		g.Restart();
		BuyableObjectsFactory.InitBuyableObject();
		WorldGameLevelManager.InitWorldGameLevel();
		Assert.True(BuyableObjectsFactory.Slot1.IsEmpty);
		Assert.Equal(1, BuyableObjectsFactory.Slot3.BuyableObjectAttached.ObjectID);
		lLevel = WorldGameLevelManager.GetWorldProperties(1).GetGameLevelAt(0);
		// 42.5 seconds shows as 00 minutes, 42 seconds and 500 milliseconds.
		Assert.Equal("00:42:500", lLevel.MyBestTime);
		Assert.Equal(2, lLevel.NumberOfRupeeTaken);
		Assert.True(lLevel.StealthThropy);
	}
}
