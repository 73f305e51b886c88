using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the menu music, game effects and animal sounds at the saved volume, and stops and
/// resumes them together with the scene's other audio sources. Kept across scene loads.
/// </summary>
public class SoundManager : SingletonForScripts<SoundManager>
{
	public AudioSource MusicSource;
	public AudioSource EffectSource;
	public AudioSource AnimalSource;
	public AudioClip MenuMusic;
	public AudioClip[] GameEffects;
	public AudioClip[] AnimalSounds;

	List<AudioSource> OtherSources = new List<AudioSource>();

	public override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	public void playGameEffectSound(string name)
	{
		PlayClip(EffectSource, GameEffects, name);
	}

	public void playAnimalSound(string name)
	{
		PlayClip(AnimalSource, AnimalSounds, name);
	}

	// Run, Stop and Water come every physics step, so a clip already playing is left to play on
	void PlayClip(AudioSource source, AudioClip[] clips, string name)
	{
		foreach (AudioClip clip in clips)
		{
			if (clip.name != name)
				continue;
			if (source.clip == clip && source.isPlaying)
				return;
			source.clip = clip;
			source.volume = UserPrefs.GameVolume / 19f;	// 19 steps on the volume bar
			source.Play();
			return;
		}
	}

	public void PlayMenuBGSound()
	{
		MusicSource.clip = MenuMusic;
		MusicSource.loop = true;
		MusicSource.volume = UserPrefs.GameVolume / 19f;
		MusicSource.Play();
	}

	public void StopMusicAndSound()
	{
		Mute(true);
	}

	public void PlayMusicAndSound()
	{
		Mute(false);
	}

	void Mute(bool mute)
	{
		MusicSource.mute = EffectSource.mute = AnimalSource.mute = mute;
		foreach (AudioSource source in OtherSources)
		{
			// sources of a scene that has since been unloaded are gone
			if (source)
				source.mute = mute;
		}
	}

	// The scene's other sources stop and resume with ours
	public void GetAllOtherSoundEffect()
	{
		OtherSources = new List<AudioSource>(FindObjectsOfType<AudioSource>());
		OtherSources.Remove(MusicSource);
		OtherSources.Remove(EffectSource);
		OtherSources.Remove(AnimalSource);
	}
}
