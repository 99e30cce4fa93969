/*
 * Keeps the music and sound volumes saved between sessions, maps BGM and sound clips by name, and
 * plays them. Sound effects go round-robin over a pool of AudioSources. Music plays on this
 * object's own `audio` source with timed fades. The name maps are filled in Awake and stay empty
 * if no `audio` source exists. So Awake must run before any PlaySound or PlayBGM call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoSingleton<AudioManager>
{

	PersistentFloat _musicVolume;
	public float MusicVolume
	{
		get { return _musicVolume.Get(); }
		set
		{
			_musicVolume.Set(value);
			
			if (audio != null)
				audio.volume = value;
		}
	}
	
	private PersistentFloat _soundsVolume;

	public float SoundsVolume
	{
		get { return _soundsVolume.Get(); }
		set
		{
			_soundsVolume.Set(value);
		}
	}

	public AudioClip[] bgm;
	private Dictionary<string, AudioClip> bgmDic = new Dictionary<string, AudioClip>();

	public AudioClip[] sound;
	public AudioClip[] unitSound;
	private Dictionary<string, AudioClip> soundDic = new Dictionary<string, AudioClip>();
	public AudioSource[] soundSource;
	private int soundSourceIndex;

	private string playingBGM;

	protected override void Awake()
	{
		base.Awake();
		
		_musicVolume = new PersistentFloat("_musicVolume", 1f);
		// Assigning the property to itself sends the saved value through the setter, so the music
		// source starts at the stored volume.
		MusicVolume = MusicVolume;

		_soundsVolume = new PersistentFloat("_soundsVolume", 1f);
		SoundsVolume = SoundsVolume;

		// Without an AudioSource the clip maps stay empty and the object is not kept across scene
		// loads.
		if(audio == null) 
			return;
		
		DontDestroyOnLoad(this);
		
		audio.volume = MusicVolume;
		
		// 사운드 클립 리팩토링. 이름으로 바로바로 꺼내 쓰자!
		for(int i = 0 ; i < bgm.Length ; i++) {
			bgmDic.Add(bgm[i].name, bgm[i]);
		}
		
		for (int i = 0; i < sound.Length; i++) {
			if(sound[i] != null)
			{
				soundDic.Add(sound[i].name, sound[i]);
			}
		}

		// unitSound clips whose names are already in soundDic are skipped, so a clip in `sound`
		// wins over a same-named unit clip.
		for (int i = 0; i < unitSound.Length; i++) 
		{
			if(unitSound[i] != null && !soundDic.ContainsKey(unitSound[i].name))
			{
				soundDic.Add(unitSound[i].name, unitSound[i]);	
			}
		}
	}

#region Sound
	public void PlaySound(string sound)
	{
		PlaySound(sound, SoundsVolume);
	}

	public void PlaySound(string sound, float volume)
	{
		// A zero or negative volume returns before the lookup, so a muted call never logs the
		// missing-clip error.
		if (volume <= 0f)
			return;

		if (!soundDic.ContainsKey(sound)) {
			Debug.LogError("("+sound+") sound file is null.");
			return;

		}


		AudioClip snd = soundDic[sound];
		// Round-robin: with 3 sources, calls use indices 0, 1, 2, 0…; the modulo after the
		// post-increment wraps the index back into range.
		soundSource[soundSourceIndex++].PlayOneShot(snd, volume);

		soundSourceIndex %= soundSource.Length;
	} 
	#endregion

	#region BGM
	public void ReStartToPlayingBGM()
	{
		if (!string.IsNullOrEmpty(playingBGM)) {
			PlayBGM(playingBGM);
		}
	}
	
	public void PlayBGM(string bgm)
	{
		PlayBGM(bgm, MusicVolume);
	}
	
	public void PlayBGM(string bgm, float volume)
	{
		// The name is kept so ReStartToPlayingBGM can replay it; the bgmDic indexer throws
		// KeyNotFoundException for an unknown name.
		playingBGM = bgm;
		StartCoroutine(FadeToMusic(bgmDic[bgm], volume));
	}

	public void SemiFade()
	{
		// Dims the music without changing the saved volume, e.g. a saved 0.8 fades to 0.52.
		StartCoroutine(FadeTo(MusicVolume * 0.65f));
	}

	public void StopMusic()
	{
		StartCoroutine(FadeOut(0.5f));
	}
	
	IEnumerator FadeToMusic(AudioClip clip, float volume, bool loop=true, float duration = 1.0f)
	{
		// For the same clip, only the volume fades back to the given volume; playback is not restarted.
		if(clip != audio.clip)
		{
			if(audio.clip != null)
			{
				// The old clip must finish fading out before the swap; FadeOut also stops the
				// source and clears its clip.
				yield return StartCoroutine(FadeOut(duration));
			}
			
			audio.clip = clip;
			audio.loop = loop;
			audio.Play();
		}
		
		// After a fade-out the volume is 0, so a newly started clip fades in from silence to the
		// target.
		StartCoroutine(FadeTo(volume, duration));
	}
	
	IEnumerator FadeTo(float volume, float duration = 1.0f)
	{
		RealtimeDuration delay = new RealtimeDuration(duration);
		float starting = audio.volume;
		while(!delay.IsDone())
		{
			// Value01 gives the fraction of the duration elapsed; the assignment after the loop
			// pins the exact target.
			audio.volume = Mathf.Lerp(starting, volume, delay.Value01());
			yield return null;
		}
		
		audio.volume = volume;
	}
	
	IEnumerator FadeOut(float duration = 2.0f)
	{
		RealtimeDuration delay = new RealtimeDuration(duration);
		float starting = audio.volume;
		while(!delay.IsDone())
		{
			audio.volume = Mathf.Lerp(starting, 0f, delay.Value01());
			yield return null;
		}
		
		audio.volume = 0;
		audio.Stop();
		// Clearing the clip makes the next FadeToMusic treat any clip as new and start it playing.
		audio.clip = null;
	}
#endregion
}
