using UnityEngine;

/// <summary>
/// Used to check time.
/// </summary>
public class TimeCountManager
{
	float m_fStartTime;
	float m_fPauseTime;
	/// <summary>
	/// Time count constructor
	/// </summary>
	public TimeCountManager() {}
	
	public float TimePassed
	{
		get
		{
			return Time.time - m_fStartTime - m_fPauseTime;
		}
	}
	public void Start()
	{
		m_fStartTime = Time.time;
	}
	public void Pause()
	{
		m_fPauseTime = Time.time;
	}
	public void UnPause()
	{
	
	}
	public void Stop()
	{
	
	}
}
