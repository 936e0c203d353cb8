/*
 * Presents the intro story. Start restores the music and effect settings saved by the options menu
 * and starts the main theme. Update fades the text container in while scrolling the view. The
 * scene changes to the user data loading screen once the scroll view passes a fixed height, or on
 * the first left mouse press.
 */
using UnityEngine;

public class StoryIntroPresentation : MonoBehaviour
{
    public GameObject m_goScrollView;
    public GameObject m_goContainer;

    private float m_fCurrentValue = 0.0f;

	// Use this for initialization
	void Start () 
    {
        // A missing key counts as on, so a first run starts with music enabled; only a stored 0
        // mutes it.
        if (PlayerPrefs.HasKey("Music") && PlayerPrefs.GetInt("Music") == 0)
        {
            StaticGameSettings.MusicOn = false;
            GameObject cAS = GameObject.Find("AudioSpeaker").gameObject;
            if (cAS != null)
            {
                cAS.GetComponent<AudioSource>().volume = 0.0f;
            }
        }
        else
        {
            StaticGameSettings.MusicOn = true;
            GameObject cAS = GameObject.Find("AudioSpeaker").gameObject;
            if (cAS != null)
            {
                cAS.GetComponent<AudioSource>().volume = StaticGameSettings.MaxVolume;
            }
        }

        // Uses the same rule for effects, applied to the SoundEffect child's AudioSource.
        if (PlayerPrefs.HasKey("Fx") && PlayerPrefs.GetInt("Fx") == 0)
        {
            StaticGameSettings.FxOn = false;
            GameObject cAS = GameObject.Find("AudioSpeaker").gameObject;
            if (cAS != null)
            {
                Transform cSFX = cAS.transform.FindChild("SoundEffect");
                cSFX.GetComponent<AudioSource>().volume = 0.0f;
            }
        }
        else
        {
            StaticGameSettings.FxOn = true;
            GameObject cAS = GameObject.Find("AudioSpeaker").gameObject;
            if (cAS != null)
            {
                Transform cSFX = cAS.transform.FindChild("SoundEffect");
                cSFX.GetComponent<AudioSource>().volume = StaticGameSettings.MaxVolume;
            }
        }
        
        // Starts from the field's initial 0, so the container begins invisible.
        m_goContainer.GetComponent<UIWidget>().alpha = m_fCurrentValue;

        GameObject.Find("AudioSpeaker").GetComponent<MusicManager>().PlayMusic(MusicManager.MUSICLIST.MAINTHEME);
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Eases alpha toward 1 at a frame-scaled rate, reaching about 95% after three seconds but
        // never exactly 1.
        m_fCurrentValue = Mathf.Lerp(m_fCurrentValue, 1.0f, Time.deltaTime);

        if (m_goScrollView.transform.position.y < 4.4f)
        {
            // Scrolls by a small frame-scaled step until the view's world y reaches 4.4.
            m_goScrollView.GetComponent<UIScrollView>().Scroll(-Time.deltaTime * 0.3f);
        }
        else
        {
            GUILoadingBehaviour.GoToScene("LoadingUserDataScreen", false);
        }

        m_goContainer.GetComponent<UIWidget>().alpha = m_fCurrentValue;
        // A press skips the rest of the story and leaves at once.
        if (Input.GetMouseButtonDown(0))
        {
            GUILoadingBehaviour.GoToScene("LoadingUserDataScreen", false);
        }
	}
}
