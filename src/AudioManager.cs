using UnityEngine;

/// <summary>
/// Menu sounds. Each AudioPlayType plays the clip at Resources "Audio/<type>" on one kept audio object,
/// while the "sound" pref is on (1, the default).
/// </summary>
public class AudioManager
{
	private static AudioManager m_Instance;

	private AudioSource m_Source;

	private AudioManager()
	{
	}

	public static AudioManager Get()
	{
		if(m_Instance == null)
		{
			m_Instance = new AudioManager();
		}

		return m_Instance;
	}

	public void PlayAudio(AudioPlayType type)
	{
		if(PlayerPrefs.GetInt("sound", 1) != 1)
		{
			return;
		}

		if(m_Source == null)
		{
			GameObject audioObject = new GameObject("AudioManager");
			Object.DontDestroyOnLoad(audioObject);
			m_Source = audioObject.AddComponent<AudioSource>();
		}

		m_Source.clip = Resources.Load("Audio/" + type) as AudioClip;
		m_Source.Play();
	}
}
