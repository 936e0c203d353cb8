using UnityEngine;
using System.Collections;

/// <summary>
/// Un mondo del gioco: nome, immagine (nome dello sprite) e i suoi livelli in ordine.
/// </summary>
public class WorldProperties
{
	private string m_sWorldName;
	private string m_sTextureImageID;
	private ArrayList m_aGameLevels = new ArrayList();

	public WorldProperties(string iWorldName, string iTextureImageID)
	{
		m_sWorldName = iWorldName;
		m_sTextureImageID = iTextureImageID;
	}

	public string WorldName
	{
		get { return m_sWorldName; }
	}

	public string TextureImageID
	{
		get { return m_sTextureImageID; }
	}

	public int WorldLevelNum
	{
		get { return m_aGameLevels.Count; }
	}

	public int WorldLevelUnlocked
	{
		get
		{
			int iUnlocked = 0;
			foreach (GameLevelInfo cLevelInfo in m_aGameLevels)
			{
				if (cLevelInfo.IsUnlocked)
				{
					iUnlocked++;
				}
			}
			return iUnlocked;
		}
	}

	public void AddGameLevel(GameLevelInfo iLevelInfo)
	{
		m_aGameLevels.Add(iLevelInfo);
	}

	/// <summary>
	/// iIndex is 0 based.
	/// </summary>
	public GameLevelInfo GetGameLevelAt(int iIndex)
	{
		return (GameLevelInfo)m_aGameLevels[iIndex];
	}
}
