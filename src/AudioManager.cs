using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Music and sound-effect sources. Fades run on unscaled time, since a pause sets timeScale near 0.
/// </summary>
public class AudioManager : SingleMonoBehaviour<AudioManager> {
	public AudioSource musicSource;
	public List<AudioSource> sfxSources = new List<AudioSource>();
	public float fadeDuration = 1f;

	private float musicVolume = 1f;
	private float sfxVolume = 1f;

	public void StopAll(bool music, bool sfx) {
		if(music) musicSource.Stop();
		if(sfx) {
			foreach(AudioSource source in sfxSources) source.Stop();
		}
	}

	public void FadeOut() {
		musicVolume = 0f;
		sfxVolume = 0f;
	}

	public void FadeIn() {
		musicVolume = 1f;
		sfxVolume = 1f;
	}

	public void FadeOutOnlySfx() {
		sfxVolume = 0f;
	}

	public void FadeInOnlySfx() {
		sfxVolume = 1f;
	}

	void Update() {
		float step = Time.unscaledDeltaTime / fadeDuration;
		musicSource.volume = Mathf.MoveTowards(musicSource.volume, musicVolume, step);
		foreach(AudioSource source in sfxSources) source.volume = Mathf.MoveTowards(source.volume, sfxVolume, step);
	}
}
