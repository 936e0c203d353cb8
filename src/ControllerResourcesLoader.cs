using UnityEngine;

/// <summary>
/// Texture del controllo analogico a schermo e del tasto di attacco.
/// </summary>
public class ControllerResourcesLoader
{
	public static Texture2D m_guiCircleAnalogBig;
	public static Texture2D m_guiCircleAnalogSmall;
	public static Texture2D m_guiAttackButton;

	public static void Load()
	{
		m_guiCircleAnalogBig = Resources.Load("Visual Resources/GUI/Controller/CircleAnalogBig") as Texture2D;
		m_guiCircleAnalogSmall = Resources.Load("Visual Resources/GUI/Controller/CircleAnalogSmall") as Texture2D;
		m_guiAttackButton = Resources.Load("Visual Resources/GUI/Controller/AttackButton") as Texture2D;
	}
}
