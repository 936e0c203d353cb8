/*
 * Counts down whole seconds and writes the count to its label. Ended is true before the first
 * Start and again once the count reaches zero.
 */
using UnityEngine;

public class PowerUpTimeManager
{
	bool m_bEnded = true;
	int m_iCountDown;
	
	bool m_bStart;
	
	float m_fStartTime;
	float m_fNextTime;
	float m_fInterval = 1.0f;
	
	UILabel m_uiLabel;
	
	public PowerUpTimeManager(UILabel iLabel)
	{
		m_uiLabel = iLabel;
	}
	
	public bool Ended
	{
		get	{ return m_bEnded;}
	}
	
	public int CountDown
	{
		get	{ return m_iCountDown;}
	}
		
	public void Start(int iDuration)
	{
		m_fStartTime = Time.time;
		m_iCountDown = iDuration;
		m_fNextTime = Time.time + m_fInterval;
		
		m_bStart = true;
		m_bEnded = false;
	}
	
	public void Update()
	{
		if(m_bStart)
		{
			// One decrement per elapsed interval. Example: Start(3) shows 3, 2, 1, then 0 after
			// about three seconds, and Ended becomes true.
			if(Time.time > m_fNextTime)
			{
				m_fNextTime = Time.time + m_fInterval;
				--m_iCountDown;
			}
			
			// Start(0) or a negative duration ends on the first Update.
			if(m_iCountDown <= 0)
			{
				m_bStart = false;
				m_bEnded = true;
				
				m_uiLabel.text = string.Empty;
			}
			
			m_uiLabel.text = (m_iCountDown).ToString();
		}
	}
	
	/// <summary>
	/// m_bStart stays set, so a following Update still runs once, finds the count at or below zero
	/// and stops the countdown.
	/// </summary>
	public void Stop()
	{
		m_iCountDown = 0;
		m_bEnded = true;
	}
}
