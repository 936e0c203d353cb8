/*
 * Keeps one texture per BALLOON value in a static array indexed by the enum's number.
 * LoadResources fills it, and GetBalloon reads it; before LoadResources runs, every slot is null.
 */
using UnityEngine;

/// <summary>
/// Texture dei fumetti mostrati sopra i nemici (sonno, allarme, rumore sentito).
/// </summary>
public class BalloonResources
{
	public enum BALLOON
	{
		B_SLEEP_BALLOON = 0,
		B_ALLARM_BALLOON,
		B_HEARSOMETHING_BALLOON
	}

	/// <summary>
	/// The size 3 matches the three BALLOON values, so adding a value needs a larger array and its
	/// own load line.
	/// </summary>
	private static Texture2D[] m_tBalloons = new Texture2D[3];

	public static void LoadResources()
	{
		m_tBalloons[(int)BALLOON.B_SLEEP_BALLOON] = Resources.Load("Visual Resources/Balloons/SleepBalloon") as Texture2D;
		m_tBalloons[(int)BALLOON.B_ALLARM_BALLOON] = Resources.Load("Visual Resources/Balloons/AllarmBalloon") as Texture2D;
		m_tBalloons[(int)BALLOON.B_HEARSOMETHING_BALLOON] = Resources.Load("Visual Resources/Balloons/HearSomethingBalloon") as Texture2D;
	}

	public static Texture2D GetBalloon(BALLOON iBalloon)
	{
		return m_tBalloons[(int)iBalloon];
	}
}
