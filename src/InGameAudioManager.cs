/*
 * A plain singleton, not a component, that plays clips on game objects and remembers each
 * AudioSource it used, so all of them can be paused, resumed or stopped together. A state field
 * gates playback: new sounds start only in the Playing state. Each bulk call changes the state and
 * walks the remembered list, dropping entries whose source has been destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGameAudioManager  {
	
	private static InGameAudioManager m_Instance;
	
	private AudioState m_CurrentAudioState;
	
	private List<AudioSource> m_UsedSources;
	
	private InGameAudioManager()
	{
		m_CurrentAudioState = AudioState.eAS_Playing;
		m_UsedSources = new List<AudioSource>();
	}
	
	public static InGameAudioManager Get()
	{
		if(m_Instance == null)
		{
			m_Instance = new InGameAudioManager();
		}
		
		return m_Instance;
	}
	
	public AudioState CurrentAudioState
	{
		get
		{
			return m_CurrentAudioState;
		}
	}
	
	public void PlayAudioOnGameObject(GameObject gameObject, AudioClip clip, bool loop = false)
	{
		// Requests made while paused or stopped are dropped, not queued.
		if(m_CurrentAudioState != AudioState.eAS_Playing)
		{
			return;	
		}

		Debug.Log ("Play State is active for audio manager");
		
		AudioSource currentSource;
		// An existing AudioSource is reused, so any clip it held is replaced.
		if(gameObject.GetComponent<AudioSource>() == null)
		{
			currentSource = gameObject.AddComponent<AudioSource>();
			Debug.Log("new source added for GO by audio manager");
		}
		else
		{
			currentSource = gameObject.GetComponent<AudioSource>();
			Debug.Log("existing source in GO used by audio manager");
		}
		
		if(!m_UsedSources.Contains(currentSource))
		{
			m_UsedSources.Add(currentSource);
		}
			
		currentSource.loop = loop;			
		currentSource.clip = clip;
		currentSource.Play();
		
		Debug.Log ("Play called from audio manager");
	}
	
	public void PauseAllSFX()
	{
		if(m_CurrentAudioState == AudioState.eAS_Playing)
		{
			m_CurrentAudioState = AudioState.eAS_Paused;
			
			for(int i = 0 ; i < m_UsedSources.Count ; ++i)
			{
				AudioSource currentSource = m_UsedSources[i];
				
				if(currentSource != null)
				{
					currentSource.Pause();
				}
				else 
				{
					// Decrementing i after the removal makes the loop revisit the same index: with
					// [A, destroyed, B], removing index 1 moves B into that slot, and B is still
					// handled.
					m_UsedSources.RemoveAt(i--);
				}
			}
		}
	}
	
	public void ResumeAllSFX()
	{
		// Resume calls Play on every remembered source, not only on those that were playing when
		// the pause happened.
		if(m_CurrentAudioState == AudioState.eAS_Paused || m_CurrentAudioState == AudioState.eAS_Unknown || m_CurrentAudioState == AudioState.eAS_Stopped)
		{
			m_CurrentAudioState = AudioState.eAS_Playing;
			
			for(int i = 0 ; i < m_UsedSources.Count ; ++i)
			{
				AudioSource currentSource = m_UsedSources[i];
				
				if(currentSource != null)
				{
					currentSource.Play();
				}
				else 
				{
					m_UsedSources.RemoveAt(i--);
				}
			}
		}
		
		
	}
	
	public void StopAllSFX()
	{
		// In the Unknown state, this call does nothing.
		if(m_CurrentAudioState == AudioState.eAS_Playing || m_CurrentAudioState == AudioState.eAS_Paused || m_CurrentAudioState == AudioState.eAS_Stopped)
		{
			m_CurrentAudioState = AudioState.eAS_Stopped;
			for(int i = 0 ; i < m_UsedSources.Count ; ++i)
			{
				AudioSource currentSource = m_UsedSources[i];
				
				if(currentSource != null)
				{
					currentSource.Stop();
				}
				else 
				{
					m_UsedSources.RemoveAt(i--);
				}
			}
		}
	}
}
