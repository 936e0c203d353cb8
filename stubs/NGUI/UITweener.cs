// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenRotation, TweenScale): move the transform from/to over duration.
using UnityEngine;

/// <summary>
/// Enabled while playing: each Update moves the factor (0 = from, 1 = to) by Time.deltaTime / duration
/// in the direction played, applies it, and disables itself at the end.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1.0f;

	private float m_fFactor = 0.0f;
	private bool m_bForward = true;

	public void Play(bool iForward = true)
	{
		m_bForward = iForward;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	protected void Update()
	{
		float lStep = duration > 0.0f ? Time.deltaTime / duration : 1.0f;
		m_fFactor = Mathf.Clamp01(m_fFactor + (m_bForward ? lStep : -lStep));
		OnUpdate(m_fFactor);
		if (m_fFactor == (m_bForward ? 1.0f : 0.0f))
		{
			enabled = false;
		}
	}

	protected abstract void OnUpdate(float iFactor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float iFactor)
	{
		transform.localPosition = Vector3.Lerp(from, to, iFactor);
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float iFactor)
	{
		transform.localEulerAngles = Vector3.Lerp(from, to, iFactor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float iFactor)
	{
		transform.localScale = Vector3.Lerp(from, to, iFactor);
	}
}
