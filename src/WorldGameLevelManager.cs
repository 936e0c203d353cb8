using UnityEngine;
using System.Collections;
using System.Globalization;
using System.Xml;

/// <summary>
/// Mondi e livelli letti dai dati di gioco (nodi WORLD e LEVEL di GameDataRepository).
/// A LEVEL's World attribute is the 1 based position of its WORLD node; a level is found by its
/// Name, which is the scene that plays it (the first level with that name wins).
/// </summary>
public class WorldGameLevelManager
{
	public enum COWARDKNIGHTWORLD
	{
		CKW_WORLD_1 = 1,
		CKW_WORLD_2
	}

	private static ArrayList m_aWorlds = new ArrayList();
	// GameLevelInfo -> its LEVEL node, so that levels sharing a scene name are saved apart
	private static Hashtable m_htLevelNodes = new Hashtable();

	public static int NumberOfWorlds
	{
		get { return m_aWorlds.Count; }
	}

	public static void InitWorldGameLevel()
	{
		GameDataRepository.LoadDataInformation();
		m_aWorlds.Clear();
		m_htLevelNodes.Clear();

		foreach (XmlNode xnWorld in GameDataRepository.GetXMLNodeList("WORLD"))
		{
			m_aWorlds.Add(new WorldProperties(xnWorld.Attributes["Name"].Value, xnWorld.Attributes["TextureImageID"].Value));
		}

		foreach (XmlNode xnLevel in GameDataRepository.GetXMLNodeList("LEVEL"))
		{
			GameLevelInfo cLevelInfo = new GameLevelInfo();
			cLevelInfo.LevelName = xnLevel.Attributes["Name"].Value;
			cLevelInfo.WorldID = (COWARDKNIGHTWORLD)int.Parse(xnLevel.Attributes["World"].Value);
			cLevelInfo.IsUnlocked = xnLevel.Attributes["Unlocked"].Value == "1";
			cLevelInfo.CostInCoins = int.Parse(xnLevel.Attributes["Cost"].Value);
			cLevelInfo.MyBestTimeInSeconds = float.Parse(xnLevel.Attributes["BestTime"].Value, CultureInfo.InvariantCulture);
			cLevelInfo.NumberOfRupeeTaken = int.Parse(xnLevel.Attributes["RupeeTaken"].Value);
			cLevelInfo.NumberOfRupeeIntoLevel = int.Parse(xnLevel.Attributes["RupeeInLevel"].Value);
			cLevelInfo.NumberOfEnemiesKilled = int.Parse(xnLevel.Attributes["EnemiesKilled"].Value);
			cLevelInfo.NumberOfEnemiesIntoLevel = int.Parse(xnLevel.Attributes["EnemiesInLevel"].Value);
			cLevelInfo.StealthThropy = xnLevel.Attributes["StealthThropy"].Value == "1";

			GetWorldProperties((int)cLevelInfo.WorldID).AddGameLevel(cLevelInfo);
			m_htLevelNodes[cLevelInfo] = xnLevel;
		}
	}

	/// <summary>
	/// iWorldNumber is 1 based.
	/// </summary>
	public static WorldProperties GetWorldProperties(int iWorldNumber)
	{
		return (WorldProperties)m_aWorlds[iWorldNumber - 1];
	}

	public static GameLevelInfo GetGameLevelInfo(string iLevelName)
	{
		foreach (WorldProperties cWorld in m_aWorlds)
		{
			for (int iLevel = 0; iLevel < cWorld.WorldLevelNum; iLevel++)
			{
				if (cWorld.GetGameLevelAt(iLevel).LevelName == iLevelName)
				{
					return cWorld.GetGameLevelAt(iLevel);
				}
			}
		}
		return null;
	}

	public static void SaveLevelInformation(GameLevelInfo iLevelInfo)
	{
		XmlNode xnLevel = (XmlNode)m_htLevelNodes[iLevelInfo];
		xnLevel.Attributes["Unlocked"].Value = iLevelInfo.IsUnlocked ? "1" : "0";
		xnLevel.Attributes["BestTime"].Value = iLevelInfo.MyBestTimeInSeconds.ToString(CultureInfo.InvariantCulture);
		xnLevel.Attributes["RupeeTaken"].Value = iLevelInfo.NumberOfRupeeTaken.ToString();
		xnLevel.Attributes["EnemiesKilled"].Value = iLevelInfo.NumberOfEnemiesKilled.ToString();
		xnLevel.Attributes["StealthThropy"].Value = iLevelInfo.StealthThropy ? "1" : "0";
		GameDataRepository.SaveDataFile();
	}

	/// <summary>
	/// Unlocks a locked level the user can pay for and saves it with the coins left after paying.
	/// The caller takes the coins from UserPropertiesManager when this returns true.
	/// </summary>
	public static bool BuyAndUnlockLevel(GameLevelInfo iLevelInfo)
	{
		if (iLevelInfo.IsUnlocked || UserPropertiesManager.Coins < iLevelInfo.CostInCoins)
		{
			return false;
		}

		iLevelInfo.IsUnlocked = true;
		foreach (XmlNode xnUser in GameDataRepository.GetXMLNodeList("USERINFORMATION"))
		{
			xnUser.Attributes["Coins"].Value = (UserPropertiesManager.Coins - iLevelInfo.CostInCoins).ToString();
		}
		SaveLevelInformation(iLevelInfo);
		return true;
	}
}
