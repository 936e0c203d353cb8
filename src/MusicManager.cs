using UnityEngine;

/// <summary>
/// Sta sull'oggetto "AudioSpeaker": la sua AudioSource suona la musica, quella del figlio
/// "SoundEffect" gli effetti. L'oggetto resta vivo tra le scene.
/// Clips come from Resources "Sounds/" + the enum value's name. The volumes follow
/// StaticGameSettings (MaxVolume when on, 0 when off), as the option buttons set them.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public enum MUSICLIST
	{
		MAINTHEME = 0,
		SECRETS
	}

	public enum SOUNDEFFECTLIST
	{
		ALLARMGUARD = 0,
		HEARSOMETHING,
		DOOROPEN,
		GUARDDIED,
		RUPEETAKEN,
		LEVELBEGIN,
		LEVELENDED,
		LEVELGAMEOVER
	}

	private AudioSource m_asMusic;
	private AudioSource m_asSoundEffect;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		m_asMusic = GetComponent<AudioSource>();
		m_asSoundEffect = transform.FindChild("SoundEffect").GetComponent<AudioSource>();
		SoundOn();
	}

	public void PlayMusic(MUSICLIST iMusic)
	{
		AudioClip acMusic = Resources.Load("Sounds/" + iMusic.ToString()) as AudioClip;
		if (m_asMusic.clip == acMusic && m_asMusic.isPlaying)
		{
			return;
		}
		m_asMusic.clip = acMusic;
		m_asMusic.loop = true;
		m_asMusic.Play();
	}

	public static void PlayStaticSound(SOUNDEFFECTLIST iSound)
	{
		GameObject goSpeaker = GameObject.Find("AudioSpeaker");
		if (goSpeaker == null)
		{
			return;
		}
		AudioSource asEffect = goSpeaker.transform.FindChild("SoundEffect").GetComponent<AudioSource>();
		asEffect.clip = Resources.Load("Sounds/" + iSound.ToString()) as AudioClip;
		asEffect.Play();
	}

	public void SoundOn()
	{
		m_asMusic.volume = StaticGameSettings.MusicOn ? StaticGameSettings.MaxVolume : 0.0f;
		m_asSoundEffect.volume = StaticGameSettings.FxOn ? StaticGameSettings.MaxVolume : 0.0f;
	}

	public void SoundOff()
	{
		m_asMusic.volume = 0.0f;
		m_asSoundEffect.volume = 0.0f;
	}
}
