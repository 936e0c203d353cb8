using UnityEngine;

/// <summary>
/// Sta sulla camera: copre lo schermo con un colore che appare (StartFade) o scompare (FadeIn)
/// nel tempo dato.
/// </summary>
public class CameraFade : MonoBehaviour
{
	private Texture2D m_tFadeTexture;
	private Color m_cFadeColor = Color.black;
	private float m_fAlpha = 0.0f;
	private float m_fDirection = 0.0f;
	private float m_fFadeTime = 1.0f;

	void Start()
	{
		m_tFadeTexture = Resources.Load("Visual Resources/GUI/FadeTexture") as Texture2D;
	}

	void Update()
	{
		m_fAlpha = Mathf.Clamp01(m_fAlpha + m_fDirection * Time.deltaTime / m_fFadeTime);
	}

	void OnGUI()
	{
		if (m_fAlpha > 0.0f)
		{
			Color cColor = m_cFadeColor;
			cColor.a = m_fAlpha;
			GUI.color = cColor;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_tFadeTexture);
			GUI.color = Color.white;
		}
	}

	public void StartFade(Color iColor, float iTime)
	{
		m_cFadeColor = iColor;
		m_fFadeTime = iTime;
		m_fDirection = 1.0f;
	}

	public void FadeIn(float iTime)
	{
		m_fFadeTime = iTime;
		m_fDirection = -1.0f;
	}
}
