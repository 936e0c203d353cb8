using UnityEngine;

/// <summary>
/// Cronometro del livello: conta il tempo di gioco (Time.deltaTime) mentre è in esecuzione.
/// </summary>
public class GUITimer
{
	private float m_fTimePassed = 0.0f;
	private bool m_bIsRunning = false;
	private bool m_bShow = true;

	public bool IsRunning
	{
		get { return m_bIsRunning; }
	}

	public bool Show
	{
		get { return m_bShow; }
		set { m_bShow = value; }
	}

	public void run()
	{
		m_bIsRunning = true;
	}

	public void stop()
	{
		m_bIsRunning = false;
	}

	public void update()
	{
		if (m_bIsRunning)
		{
			m_fTimePassed += Time.deltaTime;
		}
	}

	/// <summary>
	/// Seconds counted so far.
	/// </summary>
	public float GetTimePassed()
	{
		return m_fTimePassed;
	}

	/// <summary>
	/// Time counted so far as mm:ss:mmm.
	/// </summary>
	public string getTime()
	{
		System.TimeSpan tsTime = System.TimeSpan.FromSeconds(m_fTimePassed);
		return string.Format("{0:00}:{1:00}:{2:000}", (int)tsTime.TotalMinutes, tsTime.Seconds, tsTime.Milliseconds);
	}
}
