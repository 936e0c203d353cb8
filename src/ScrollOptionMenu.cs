/*
 * Drives a collapsible options menu of tweened buttons, with music, sound and effect toggles.
 * Start sets the music and effect button sprites from StaticGameSettings, computes each entry's
 * open position and plays the close tweens so the list starts folded. OnButtonClick switches
 * between playing the entry tweens forward and in reverse. The music and effect handlers update
 * StaticGameSettings, mute or restore the AudioSpeaker volumes and store the choice in PlayerPrefs
 * under "Music" and "Fx". StoryIntroPresentation reads those same keys at startup.
 */
using UnityEngine;

public class ScrollOptionMenu : MonoBehaviour
{
    /**
     *  \brief Buttons on the menu
     * */
    public GameObject m_goSoundButton;
    public GameObject m_goFxButton;
    public GameObject m_goButtonShower;

    /**
     *  \brief Entries where the buttons are located
     * */
    public GameObject[] m_goEntries;

    /**
     *  \brief Properties
     * */
    public float m_fSpanDistance = 100.0f;

    /// <summary>
    /// Running target position, used only while SetTweenPositions lays out the entries.
    /// </summary>
    private Vector3 m_vCurrentSpan;
    /// <summary>
    /// Tracks whether the list is unfolded; it is flipped after the matching tweens start.
    /// </summary>
    private bool m_bOpened = false;
    /// <summary>
    /// Local toggle for OnSoundButtonClick. It starts true on every load and is not read from
    /// StaticGameSettings.
    /// </summary>
    private bool m_bSoundOn = true;

	// Use this for initialization
	void Start ()
    {
        if (StaticGameSettings.MusicOn == false)
        {
            m_goSoundButton.GetComponent<UIButton>().normalSprite = "musica_off";
            m_goSoundButton.GetComponent<UISprite>().spriteName = "musica_off";
        }
        else
        {
            m_goSoundButton.GetComponent<UIButton>().normalSprite = "musica_on";
            m_goSoundButton.GetComponent<UISprite>().spriteName = "musica_on";
        }

        if (StaticGameSettings.FxOn == false)
        {
            m_goFxButton.GetComponent<UIButton>().normalSprite = "audio_fx_off";
            m_goFxButton.GetComponent<UISprite>().spriteName = "audio_fx_off";
        }
        else
        {
            m_goFxButton.GetComponent<UIButton>().normalSprite = "audio_fx_on";
            m_goFxButton.GetComponent<UISprite>().spriteName = "audio_fx_on";
        }

        SetTweenPositions();
        // Layout runs before the close call, so every tween already has its target when it is
        // first played.
        CloseButtonList();
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /**
     * \brief When a button is activate
     * */
    public void OnButtonClick()
    {
        if (m_bOpened == false)
        {
            OpenButtonList();
        }
        else
        {
            CloseButtonList();
        }

        m_bOpened = !m_bOpened;
    }

    private void OpenButtonList()
    {
        for (int iEntryID = 0; iEntryID < m_goEntries.Length; ++iEntryID)
        {
            m_goEntries[iEntryID].GetComponent<TweenPosition>().PlayForward();
        }

        // The rotating indicator button is optional; without it only the entries move.
        if (m_goButtonShower != null)
        {
            m_goButtonShower.GetComponent<TweenRotation>().PlayForward();
        }
    }

    private void CloseButtonList()
    {
        for (int iEntryID = 0; iEntryID < m_goEntries.Length; ++iEntryID)
        {
            m_goEntries[iEntryID].GetComponent<TweenPosition>().PlayReverse();
        }

        if (m_goButtonShower != null)
        {
            m_goButtonShower.GetComponent<TweenRotation>().PlayReverse();
        }
    }

    private void SetTweenPositions()
    {
        // Needs at least one entry, because the first entry's start position is the base for every
        // target.
        m_vCurrentSpan = m_goEntries[0].GetComponent<TweenPosition>().from;

        for (int iEntryID = 0; iEntryID < m_goEntries.Length; ++iEntryID)
        {
            // The offset is subtracted before each assignment, so targets stack downward. With
            // base y 0 and a span of 100, three entries go to -100, -200 and -300.
            m_vCurrentSpan.y -= m_fSpanDistance;
            m_goEntries[iEntryID].GetComponent<TweenPosition>().to = m_vCurrentSpan;
        }
    }

    public void RotateButton()
    {
    }

    public void OnSoundButtonClick()
    {
        // The value is toggled first, so the first click after a load turns sound off.
        m_bSoundOn = !m_bSoundOn;

        if (m_bSoundOn == true)
        {
            GameObject.Find("AudioSpeaker").GetComponent<MusicManager>().SoundOn();
            m_goSoundButton.GetComponent<UISprite>().spriteName = "option_sound_on";
            m_goSoundButton.GetComponent<UIButton>().normalSprite = "option_sound_on";
        }
        else
        {
            GameObject.Find("AudioSpeaker").GetComponent<MusicManager>().SoundOff();
            m_goSoundButton.GetComponent<UISprite>().spriteName = "option_sound_off";
            m_goSoundButton.GetComponent<UIButton>().normalSprite = "option_sound_off";
        }
    }

    public void OnMusicButtonClick()
    {
        if (StaticGameSettings.MusicOn == true)
        {
            StaticGameSettings.MusicOn = false;
            m_goSoundButton.GetComponent<UIButton>().normalSprite = "musica_off";
            m_goSoundButton.GetComponent<UISprite>().spriteName = "musica_off";
            // AudioSpeaker may be absent; the setting and the stored value still change without
            // it.
            GameObject cAS = GameObject.Find("AudioSpeaker");
            if (cAS != null)
            {
                cAS.GetComponent<AudioSource>().volume = 0.0f;
            }
            PlayerPrefs.SetInt("Music", 0);
        }
        else
        {
            StaticGameSettings.MusicOn = true;
            m_goSoundButton.GetComponent<UIButton>().normalSprite = "musica_on";
            m_goSoundButton.GetComponent<UISprite>().spriteName = "musica_on";
            GameObject cAS = GameObject.Find("AudioSpeaker");
            if (cAS != null)
            {
                cAS.GetComponent<AudioSource>().volume = StaticGameSettings.MaxVolume;
            }
            PlayerPrefs.SetInt("Music", 1);
        }

        // One save covers whichever branch wrote the value.
        PlayerPrefs.Save();
    }

    public void OnFxButtonClick()
    {
        if (StaticGameSettings.FxOn == true)
        {
            StaticGameSettings.FxOn = false;
            m_goFxButton.GetComponent<UIButton>().normalSprite = "audio_fx_off";
            m_goFxButton.GetComponent<UISprite>().spriteName = "audio_fx_off";
            GameObject cAS = GameObject.Find("AudioSpeaker");
            if (cAS != null)
            {
                // Effects play on a child named SoundEffect under AudioSpeaker. That child has its
                // own AudioSource, whose volume is set apart from the music.
                Transform cSFX = cAS.transform.FindChild("SoundEffect");
                cSFX.GetComponent<AudioSource>().volume = 0.0f;
            }
            PlayerPrefs.SetInt("Fx", 0);
        }
        else
        {
            StaticGameSettings.FxOn = true;
            m_goFxButton.GetComponent<UIButton>().normalSprite = "audio_fx_on";
            m_goFxButton.GetComponent<UISprite>().spriteName = "audio_fx_on";
            GameObject cAS = GameObject.Find("AudioSpeaker");
            if (cAS != null)
            {
                Transform cSFX = cAS.transform.FindChild("SoundEffect");
                cSFX.GetComponent<AudioSource>().volume = StaticGameSettings.MaxVolume;
            }
            PlayerPrefs.SetInt("Fx", 1);
        }

        PlayerPrefs.Save();
    }
}
