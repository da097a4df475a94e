/*
 * Plays music, interface sounds and game sounds through static calls. Each call looks up its clip
 * by lowercase name in a dictionary that is built on first use from every AudioClip in the
 * Resources "Sounds" folder. The first call that needs a source either finds an AudioManager
 * already in the scene or creates one and gives it a looping music source, a one-shot UI source
 * and a pool of eight 2D sources. Positional sounds do not use the pool: they go through
 * PlayClipAtPoint or through a new AudioSource added to a target transform or a temporary object.
 * Pause and Unpause set the global listener pause, which the music and UI sources are set to
 * ignore.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// Cached singleton reference, filled on the first access to Instance.
	/// </summary>
	private static AudioManager instance;
	
	/// <summary>
	/// Size of the pool that GetFree2DAudioSource scans; a ninth pooled sound played at the same
	/// time is dropped and does not cut off a playing one.
	/// </summary>
	private const int MAX_AUDIO_SOURCES_2D = 8; // Помимо фоновой и игрового звука
	private const string soundsPath = "Sounds";
	
	private AudioSource musicSource;
	
	private AudioSource uiSource;
	
	private AudioSource[] audioSources;
	
	/// <summary>
	/// Static, so it outlives any one manager; keys are lowercased clip names written once by
	/// LoadSounds.
	/// </summary>
	private static Dictionary<string, AudioClip> audioClips;
	
	
	/// <summary>
	/// Resolves the manager in this order: the cached field, then any AudioManager already in the
	/// scene, then a new GameObject; Init runs only on that last path.
	/// </summary>
	private static AudioManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = GameObject.FindObjectOfType<AudioManager>();
				if (instance == null)
				{
					instance = (new GameObject("AudioManager")).AddComponent<AudioManager>();
					instance.Init();
				}
			}
			return instance;
		}
	}
	
    /// <summary>
    /// Adds ten AudioSource components to this object: music, UI and the eight pooled sources, all
    /// made 2D by spatialBlend 0. The pooled sources leave ignoreListenerPause false, so Pause
    /// silences them while music and UI keep playing.
    /// </summary>
    void Init()
	{
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.playOnAwake = false;
		musicSource.loop = true;
		musicSource.spatialBlend = 0;
		musicSource.ignoreListenerPause = true;
		
		uiSource = gameObject.AddComponent<AudioSource>();
		uiSource.playOnAwake = false;
		uiSource.loop = false;
		uiSource.spatialBlend = 0;
		uiSource.ignoreListenerPause = true;
		
		audioSources = new AudioSource[MAX_AUDIO_SOURCES_2D];
		
		for (int i = 0; i < audioSources.Length; i++)
		{
			audioSources[i] = gameObject.AddComponent<AudioSource>();
			audioSources[i].playOnAwake = false;
			audioSources[i].loop = false;
			audioSources[i].spatialBlend = 0;
		}
	}
	
	/// <summary>
	/// Builds the dictionary only while it is null, so later calls cost one check. Clips whose
	/// names differ only in case share one key, and the last one loaded wins. An empty folder gives
	/// an empty dictionary, and every later lookup then logs an error.
	/// </summary>
	static void LoadSounds()
	{
		if (audioClips == null)
		{
			audioClips = new Dictionary<string, AudioClip>();
			AudioClip[] loaded = Resources.LoadAll<AudioClip>(soundsPath);
			for (int i = 0; i < loaded.Length; i++)
			{
				audioClips[loaded[i].name.ToLower()] = loaded[i];
			}
		}
	}
	
	public static void Pause()
	{
		AudioListener.pause = true;
	}
	
	public static void Unpause()
	{
		AudioListener.pause = false;
	}
	
	public static bool IsClipLoaded(string fileName)
	{
		LoadSounds();
		// Lowercasing matches the keys that LoadSounds stores; a null fileName throws here.
		return audioClips.ContainsKey(fileName.ToLower());
	}
	
	static void LogErrorNotLoaded(string clipName)
	{
		Debug.Log("<color=red><b>Не загружен аудио клип \"" + clipName + "\"</b></color>");
	}
	
	/// <summary>
	/// Returns the first pooled source that is not playing, or null when all eight are busy.
	/// </summary>
	AudioSource GetFree2DAudioSource()
	{
		for (int i = 0; i < audioSources.Length; i++)
		{
			if (!audioSources[i].isPlaying)
			{
				return audioSources[i];
			}
		}
		
		return null;
	}
	
	public static void PlayUiSound(string fileName, float volume = 0.5f)
	{
		LoadSounds();
		fileName = fileName.ToLower();

		if (audioClips.ContainsKey(fileName))
		{
			PlayUiSound(audioClips[fileName], volume);
		}
		else
		{
			LogErrorNotLoaded(fileName);
		}
	}
	
	public static void PlayUiSound(AudioClip clip, float volume = 0.5f)
	{
		if (Instance == null) return;
		Instance.uiSource.PlayOneShot(clip, volume);
	}
	
	public static void PlayMusic(string fileName, float volume = 0.5f, bool restart = false)
	{
		LoadSounds();
		fileName = fileName.ToLower();
		
		if (audioClips.ContainsKey(fileName))
		{
			PlayMusic(audioClips[fileName], volume, restart);
		}
		else
		{
			LogErrorNotLoaded(fileName);
		}
	}
	
	public static void PlayMusic(AudioClip clip, float volume = 0.5f, bool restart = false)
	{
		if (Instance == null) return;
			
		// && binds tighter than ||, so playback restarts only when the clip differs, when the same
		// clip has stopped, or when restart is set. A second call with the clip that is already
		// playing only changes the volume.
		if (Instance.musicSource.clip != clip || Instance.musicSource.clip == clip && !Instance.musicSource.isPlaying || restart)
		{
			Instance.musicSource.clip = clip;
			Instance.musicSource.Play();
		}
		
		Instance.musicSource.volume = volume;
	}
	
	public static void StopMusic()
	{
		Instance.musicSource.Stop();
	}

	public static void PlaySound(string fileName, float volume = 1)
	{
		LoadSounds();
		fileName = fileName.ToLower();
		
		if (audioClips.ContainsKey(fileName))
		{
			PlaySound(audioClips[fileName], volume);
		}
		else
		{
			LogErrorNotLoaded(fileName);
		}
	}
	
	public static void PlaySound(AudioClip clip, float volume = 1)
	{
		if (Instance == null) return;
		// When every pooled source is busy, the sound is skipped without any log.
		var audioSource = Instance.GetFree2DAudioSource();
		if (audioSource != null)
		{
			audioSource.PlayOneShot(clip, volume);
		}
	}
	
	public static void PlaySound(string fileName, Vector3 position, float volume = 1)
	{
		LoadSounds();
		fileName = fileName.ToLower();
		
		if (audioClips.ContainsKey(fileName))
		{
			// PlayClipAtPoint makes its own temporary 3D source at the position and bypasses the
			// pool.
			AudioSource.PlayClipAtPoint(audioClips[fileName], position, volume);
		}
		else
		{
			LogErrorNotLoaded(fileName);
		}
	}
	
	public static void PlaySound(AudioClip clip, Vector3 position, float volume = 1)
	{
		AudioSource.PlayClipAtPoint(clip, position, volume);
	}

	public static void PlaySound(string fileName, Transform attachTo, float duration,
									float volume = 1, float minDistance = 5, float maxDistance = 50)
	{
		LoadSounds();
		fileName = fileName.ToLower();
		
		if (audioClips.ContainsKey(fileName))
		{
			PlaySound(audioClips[fileName], attachTo, duration, volume, minDistance, maxDistance);
		}
		else
		{
			LogErrorNotLoaded(fileName);
		}
	}
	
	public static void PlaySound(AudioClip clip, Transform attachTo, float duration,
									float volume = 1, float minDistance = 5, float maxDistance = 50)
	{
		// With a target, the source lives on that object and is fully 3D, fading between
		// minDistance and maxDistance; without one, a standalone object plays it in 2D.
		var source = attachTo != null ? attachTo.gameObject.AddComponent<AudioSource>() :
											(new GameObject("TempAudioSource")).AddComponent<AudioSource>();
		
		source.volume = volume;
		source.spatialBlend = attachTo != null ? 1 : 0; // Если attachTo == null звук будет играться на месте со scene listener'а
		// A nonzero duration loops the clip until the source is destroyed; zero plays it once and
		// uses clip.length as the lifetime. For example, duration 3 on a 1-second clip gives three
		// plays.
		source.loop = duration != 0;
		source.clip = clip;
		source.minDistance = minDistance;
		source.maxDistance = maxDistance;
		source.Play();
		
		// On a target only the component is destroyed, so the target object survives; the
		// temporary object is destroyed whole.
		if (attachTo == null)
			GameObject.Destroy(source.gameObject, duration != 0 ? duration : clip.length);
		else
			GameObject.Destroy(source, duration != 0 ? duration : clip.length);
	}
	
	// Играть звук пока AudioSource не уничтожен. По умолчанию loop = true
	public static AudioSource PlaySound(string fileName, Transform attachTo, bool loop = true,
										float volume = 1, float minDistance = 5, float maxDistance = 100)
	{
		LoadSounds();
		fileName = fileName.ToLower();
		
		if (audioClips.ContainsKey(fileName))
		{
			return PlaySound(audioClips[fileName], attachTo, loop, volume, minDistance, maxDistance);
		}
		else
		{
			LogErrorNotLoaded(fileName);
		}
		// Reached only for an unknown name, so the caller gets null and no source.
		return null;
	}
	
	/// <summary>
	/// Sets up the source like the duration overload, except that loop comes from the argument and
	/// no timed Destroy is scheduled.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip, Transform attachTo,
										bool loop = true, float volume = 1, float minDistance = 5, float maxDistance = 100)
	{
		var source = attachTo != null ? attachTo.gameObject.AddComponent<AudioSource>() :
											(new GameObject("TempAudioSource")).AddComponent<AudioSource>();
		
		source.volume = volume;
		source.spatialBlend = attachTo != null ? 1 : 0;
		source.loop = loop;
		source.clip = clip;
		source.minDistance = minDistance;
		source.maxDistance = maxDistance;
		source.Play();
		
		return source;
	}
}
