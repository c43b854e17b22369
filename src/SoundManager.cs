/*
 * Plays one background track through an AudioSource added in Awake, and each sound effect on its
 * own new GameObject. Effects are kept in a list so volume changes reach them and they can be
 * destroyed; non-looping ones remove themselves after their clip length through a coroutine. The
 * static instance is set in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using GameLib;

public class SoundManager : BaseManager
{
	private static SoundManager m_instance;

	public string curMusicName = string.Empty;

	public float musicVolume = 1f;
	public float soundVolume = 1f;

	public static SoundManager instance {
		get {
			return m_instance;
		}
	}

	private AudioSource m_musicAudioSource;

	private List<AudioSource> m_soundList = new List<AudioSource> ();

	void Awake ()
	{
		m_instance = this;

		m_musicAudioSource = this.gameObject.AddComponent<AudioSource> ();
	}

	public void PlayBGM (string audioPath, bool loop = true)
	{
		// Asking for the current path does nothing, so the track is not restarted.
		if (curMusicName != audioPath) {
			
			AudioClip clip = Resources.Load<AudioClip> (audioPath);

			curMusicName = audioPath;
			// 添加剪辑
			m_musicAudioSource.clip = clip;
			m_musicAudioSource.loop = loop;

			m_musicAudioSource.Play ();
		}
	}

	public void PauseBGM ()
	{
		m_musicAudioSource.Pause ();
	}

	public void StopBG ()
	{
		m_musicAudioSource.Stop ();
	}

	public AudioSource PlaySound (string audioPath, bool loop = false)
	{
		AudioClip clip = Resources.Load<AudioClip> (audioPath);

		GameObject audioObj = new GameObject ("Audio:" + clip.name);
		AudioSource audioSource = audioObj.AddComponent<AudioSource> ();
		audioSource.clip = clip;
		audioSource.loop = loop;
		audioSource.volume = soundVolume;
		audioSource.Play ();
		m_soundList.Add (audioSource);

		// Looping effects are never removed on a timer; they stay until RemoveSound or
		// ClearAllSound.
		if (!loop) {
			StartCoroutine (DoRemoveSound (audioSource, clip.length));
		}

		return audioSource;
	}

	public void PlayDelayedSound (string audioPath, bool loop = false, float delay = 0f)
	{
		StartCoroutine (DoPlayDelayedSound (audioPath, loop, delay));
	}

	IEnumerator DoPlayDelayedSound (string audioPath, bool loop = false, float delay = 0f)
	{
		// The sound takes soundVolume as it is when the delay ends, not when it was requested.
		yield return new WaitForSeconds (delay);

		PlaySound (audioPath, loop);
	}

	public void RemoveSound (AudioSource source)
	{
		// Unlisted sources are ignored, so a timed removal after ClearAllSound does nothing.
		if (m_soundList.Contains (source)) {
			m_soundList.Remove (source);
			GameObject.Destroy (source.gameObject);
		}
	}

	public void ClearAllSound ()
	{
		for (int i = 0; i < m_soundList.Count; i++) {
			GameObject.Destroy (m_soundList [i].gameObject);
		}

		m_soundList.Clear ();
	}

	IEnumerator DoRemoveSound (AudioSource source, float delay)
	{
		yield return new WaitForSeconds (delay);

		RemoveSound (source);
	}

	public void SetMusicVolume (float volume)
	{
		musicVolume = volume;

		// Only the music source takes this; effects use soundVolume.
		m_musicAudioSource.volume = musicVolume;
	}

	public void SetSoundVolume (float volume)
	{
		soundVolume = volume;

		// Sources in the list now get the new volume; PlaySound gives it to later ones.
		for (int i = 0; i < m_soundList.Count; i++) {
			m_soundList [i].volume = soundVolume;
		}
	}
}
