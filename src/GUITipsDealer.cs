/*
 * Loads one tips texture from Resources whatever level is asked, keeps it in a static field, and
 * reports tips for every level.
 */
using UnityEngine;
using System;

public class GUITipsDealer 
{
    public static Texture2D m_tTips;
	
    public GUITipsDealer ()
    {
    }
	
	public static Texture2D getTips(String iLevel)
	{
		m_tTips = (Texture2D)Resources.Load("Visual Resources/GUI/Tips/tips");
		return(m_tTips);
	}

	public static bool hasTips(String iLevel)
	{
		return(true);
	}

}
