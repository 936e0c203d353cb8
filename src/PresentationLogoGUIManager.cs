/*
 * Plays a splash sequence of logos by pulsing the container's alpha, then moves on to the intro
 * story scene. Update eases alpha up toward 1 and then down toward 0, in turn. Each finished
 * fade-out advances the logo counter. ChangeLogo swaps the sprite after the first fade-out and
 * changes scene after the second.
 */
using UnityEngine;

public class PresentationLogoGUIManager : MonoBehaviour
{
    public GameObject m_iLogoSpriteContainer;
    public GameObject m_goLogoSprite;
    public float m_fIntervalTime = 1.0f;

    private bool m_bFadeIn = true;
    private float m_fCurrentValue = 0;
    private int m_iLogoCount = 0;
    private int m_iNumOfLogos = 2;

    // Use this for initialization
    void Start()
    {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        // Setting LandscapeLeft before AutoRotation starts the screen in landscape. The flags
        // above then limit rotation to the two landscape sides.
        Screen.orientation = ScreenOrientation.AutoRotation;

        m_iLogoSpriteContainer.GetComponent<UIWidget>().alpha = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_bFadeIn)
        {
            m_fCurrentValue = Mathf.Lerp(m_fCurrentValue, 1.0f, Time.deltaTime * 2);
            // Lerp closes only a share of the gap each frame, about 3% per step at 60 fps, so it
            // never reaches 1. The 0.95 and 0.05 thresholds end each phase.
            if (m_fCurrentValue > 0.95f)
            {
                m_bFadeIn = false;
            }
        }
        else
        {
            m_fCurrentValue = Mathf.Lerp(m_fCurrentValue, 0.0f, Time.deltaTime * 2);
            if (m_fCurrentValue < 0.05f)
            {
                m_bFadeIn = true;
                // The count rises only after a full fade-out, so the sprite swap happens while the
                // logo is nearly invisible.
                m_iLogoCount++;
                ChangeLogo();
            }
        }

        m_iLogoSpriteContainer.GetComponent<UIWidget>().alpha = m_fCurrentValue;
    }

    private void ChangeLogo()
    {
        if (m_iLogoCount == 1)
            m_goLogoSprite.GetComponent<UISprite>().spriteName = "logo_music";
        else if (m_iLogoCount > 1)
            GUILoadingBehaviour.GoToScene("PresentationIntroStoryScreen", false);
    }
}
