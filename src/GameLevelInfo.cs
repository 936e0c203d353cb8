/*
 * Holds per-level record data as plain properties. The best time is stored as float seconds and
 * exposed as a "mm:ss:ms" string. The value 999999 means no time has been set and is shown as
 * "--:--:--". GlobalHighScore always reads 0 and discards any value assigned to it.
 */
using UnityEngine;

public class GameLevelInfo
{
	private string m_sLevelName;	
	private WorldGameLevelManager.COWARDKNIGHTWORLD m_enWorldID;
	private int m_iMyHighScore;
    private float m_fMyBestTimeInSeconds;
	private string m_sMyBestTime;
    private bool m_bIsNewRecord;
    private int m_iNumberOfEnemiesKilled;
	private int m_iNumberOfEnemiesIntoLevel;
    private int m_iNumberOfRupeeTaken;
    private int m_iNumberOfRupeeIntoLevel;
	private bool m_bIsUnlocked;
	private int m_iCostInCoins;
	private bool m_bStealthThropy;
	
	public string LevelName
	{
		get { return m_sLevelName; }	
		set { m_sLevelName = value; }
	}
	
	public WorldGameLevelManager.COWARDKNIGHTWORLD WorldID 
	{
		get{ return m_enWorldID; }
		set {m_enWorldID = value;}
	}
	
	public int MyHighScore {
		get {
			return this.m_iMyHighScore;
		}
		set {
			m_iMyHighScore = value;
		}
	}

	/// <summary>
	/// Always 0; the setter ignores its value.
	/// </summary>
	public int GlobalHighScore {
		get {
			return 0;
		}
		set {
		}
	}

	public float MyBestTimeInSeconds {
		get {
			return this.m_fMyBestTimeInSeconds;
		}
		set {
			m_fMyBestTimeInSeconds = value;
		}
	}
	
	public string MyBestTime {
        get {
			string sResult;
			// This value marks a level with no recorded time.
			if(MyBestTimeInSeconds == 999999)
			{
				sResult = "--:--:--";
			}
            else
			{
				// Example: 83.25 s gives 1 min 23 s 250 ms, shown as "01:23:250". Minutes and
				// seconds are padded to two digits, but milliseconds are not, so 5 ms shows as
				// "5".
				System.TimeSpan time = System.TimeSpan.FromMilliseconds(MyBestTimeInSeconds*1000);
			
				string tmpMin, tmpSec, tmpMs;
				
				tmpMin = time.Minutes.ToString();
				if(time.Minutes< 10)
					tmpMin = "0" + time.Minutes.ToString();
				
				tmpSec = time.Seconds.ToString();
				if(time.Seconds< 10)
					tmpSec = "0" + time.Seconds.ToString();
							
				tmpMs = time.Milliseconds.ToString();
				sResult = tmpMin + ":" + tmpSec + ":" + tmpMs;
			}
			
			return sResult;
		}
        set {
            m_sMyBestTime = value;
            string[] aParts = value.Split(':');
            // Parses minutes, seconds and milliseconds. Example: "01:23:250" → 60 + 23 + 0.25 =
            // 83.25. At least three colon-separated integers are needed unless the value is the
            // "--:--:--" marker. The raw string is kept, but the getter rebuilds its text from the
            // seconds.
            MyBestTimeInSeconds = (value == "--:--:--") ? 999999 : int.Parse(aParts[0]) * 60 + int.Parse(aParts[1]) + int.Parse(aParts[2]) / 1000.0f;
        }
    }
	
	public bool IsNewRecord {
		get {
			return this.m_bIsNewRecord;
		}
		set {
			m_bIsNewRecord = value;
		}
	}

	public int NumberOfEnemiesKilled {
		get {
			return this.m_iNumberOfEnemiesKilled;
		}
		set {
			m_iNumberOfEnemiesKilled = value;
		}
	}
	
	public int NumberOfEnemiesIntoLevel {
		get {
			return this.m_iNumberOfEnemiesIntoLevel;
		}
		set {
			m_iNumberOfEnemiesIntoLevel = value;
		}
	}

	public int NumberOfRupeeTaken {
		get {
			return this.m_iNumberOfRupeeTaken;
		}
		set {
			m_iNumberOfRupeeTaken = value;
		}
	}
	
	public int NumberOfRupeeIntoLevel {
		get {
			return this.m_iNumberOfRupeeIntoLevel;
		}
		set {
			m_iNumberOfRupeeIntoLevel = value;
		}
	}

	public bool IsUnlocked {
		get {
			return this.m_bIsUnlocked;
		}
		set {
			m_bIsUnlocked = value;
		}
	}

	public int CostInCoins {
		get {
			return this.m_iCostInCoins;
		}
		set {
			m_iCostInCoins = value;
		}
	}
	
	public bool StealthThropy {
		get {
			return this.m_bStealthThropy;
		}
		set {
			m_bStealthThropy = value;
		}
	}
}
