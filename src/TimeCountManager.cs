/*
 * Stopwatch over Unity's Time.time that excludes paused spans. Start records the start time, Pause
 * marks when a pause began, and UnPause adds that pause's length to the running total.
 */
using UnityEngine;

/// <summary>
/// Used to check time.
/// </summary>
public class TimeCountManager
{
	float m_fStartTime;
	float m_fPauseTime;
	float m_fPauseStart = -1;
	/// <summary>
	/// Time count constructor
	/// </summary>
	public TimeCountManager() {}
	
	public float TimePassed
	{
		get
		{
			// While paused, the reading uses the pause start and stays frozen. For example, start
			// 10, paused from 20 to 25, read at 30 gives 30 - 10 - 5 = 15.
			return (m_fPauseStart < 0 ? Time.time : m_fPauseStart) - m_fStartTime - m_fPauseTime;
		}
	}
	public void Start()
	{
		m_fStartTime = Time.time;
	}
	public void Pause()
	{
		m_fPauseStart = Time.time;
	}
	public void UnPause()
	{
		m_fPauseTime += Time.time - m_fPauseStart;
		m_fPauseStart = -1;
	}
	public void Stop()
	{
	
	}
}
