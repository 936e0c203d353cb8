/*
 * Static store of the player's nickname, coin balance, experience and level.
 * InitUserPropertiesManager loads coins from the Coins attribute of the USERINFORMATION nodes in
 * GameDataRepository. SaveUserPropertiesOnFile writes the balance back to those nodes and saves
 * the data file; only coins are persisted here.
 */
using UnityEngine;

/// <summary>
/// Mantain player's properties.
/// </summary>
public class UserPropertiesManager: MonoBehaviour {
	/// <summary>
	/// Levels in game.
	/// </summary>
	public enum USERLEVEL
	{
		UL_COWARD,
		UL_SQUIRE,
		UL_KNIGHT,
		UL_NINJA,
		UL_HIDER,
		UL_MASTEROFHIDE
	}
	private static string m_sNickname = "coward user";
	private static int m_iCoins = 200000;
	static private int m_iExperiences;
	static private USERLEVEL m_enUserLevel;
	// Properties
	public static string UserNickname { get { return m_sNickname; } }
	public static int Coins { get { return m_iCoins; } }
	public static int Experiences { get { return m_iExperiences; } }
	public static USERLEVEL UserLevel { get { return m_enUserLevel; } }
	// Methods
	public static void AddCoins(int iValue)
	{
		m_iCoins += iValue;
	}
	public static void SubtractCoins(int iValue)
	{
		m_iCoins -= iValue;
	}
	public static void AddExperiences(int iValue)
	{
		m_iExperiences += iValue;
	}
	public static void UserLevelUp()
	{
	}
	public static void InitUserPropertiesManager()
	{
		m_sNickname = "coward user";
		System.Xml.XmlNodeList level_node = GameDataRepository.GetXMLNodeList("USERINFORMATION");
		foreach (System.Xml.XmlNode level_info in level_node)
		{
			// With several nodes the last one wins, and with none the balance keeps its current
			// value. A non-numeric attribute makes int.Parse throw.
			m_iCoins = int.Parse(level_info.Attributes["Coins"].Value);
		}
	}
	public static void SaveUserPropertiesOnFile()
	{
		System.Xml.XmlNodeList level_node = GameDataRepository.GetXMLNodeList("USERINFORMATION");
		foreach (System.Xml.XmlNode level_info in level_node)
		{
			// Every USERINFORMATION node gets the same balance, then the file is saved once.
			level_info.Attributes["Coins"].Value = m_iCoins.ToString();
		}
		GameDataRepository.SaveDataFile();
	}
	/// <summary>
	/// Maps the level to display text; any value outside the enum gives "Not Found".
	/// </summary>
	public static string GetUserLevelAsString()
	{
		switch(m_enUserLevel)
		{
		case USERLEVEL.UL_COWARD:
			return "coward";
		case USERLEVEL.UL_SQUIRE:
			return "squire";
		case USERLEVEL.UL_KNIGHT:
			return "knight";
		case USERLEVEL.UL_NINJA:
			return "ninja";
		case USERLEVEL.UL_HIDER:
			return "hider";
		case USERLEVEL.UL_MASTEROFHIDE:
			return "master of hide";
		default:
			return "Not Found";
		};
	}
}
