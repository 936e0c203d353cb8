using UnityEngine;
using System.IO;
using System.Xml;

/// <summary>
/// Dati di gioco in un documento XML: la copia salvata in Application.persistentDataPath se c'è,
/// altrimenti quella fornita con il gioco (Resources/GameData.xml). Si salva sempre nella copia
/// in persistentDataPath.
/// The document is read once; every caller then works on the same nodes.
/// </summary>
public class GameDataRepository
{
	private const string DATAFILENAME = "GameData";
	private static XmlDocument m_xmlData = null;

	private static string SavedFilePath
	{
		get { return Path.Combine(Application.persistentDataPath, DATAFILENAME + ".xml"); }
	}

	public static void LoadDataInformation()
	{
		if (m_xmlData == null)
		{
			XmlDocument xmlData = new XmlDocument();
			if (File.Exists(SavedFilePath))
			{
				xmlData.Load(SavedFilePath);
			}
			else
			{
				xmlData.LoadXml((Resources.Load(DATAFILENAME) as TextAsset).text);
			}
			m_xmlData = xmlData;
		}
	}

	public static XmlNodeList GetXMLNodeList(string iNodeName)
	{
		LoadDataInformation();
		return m_xmlData.GetElementsByTagName(iNodeName);
	}

	public static XmlNodeList GetXMLPowerUpList()
	{
		return GetXMLNodeList("POWERUP");
	}

	public static XmlNodeList GetXMLPowerUpEquiped()
	{
		return GetXMLNodeList("POWERUPEQUIPED");
	}

	public static void SaveDataFile()
	{
		LoadDataInformation();
		Directory.CreateDirectory(Application.persistentDataPath);
		m_xmlData.Save(SavedFilePath);
	}
}
