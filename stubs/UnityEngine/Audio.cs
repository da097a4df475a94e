// Engine stand-in: plain replacements for Unity's audio classes. Nothing is heard; a sound that
// starts or stops is written to the console, and a clip plays for its length in real time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>
		/// A PCM .wav file: its length is the data chunk's size over the header's byte rate.
		/// </summary>
		internal static AudioClip FromWav(string path)
		{
			byte[] bytes = File.ReadAllBytes(path);
			int chunk = 12;
			while (Encoding.ASCII.GetString(bytes, chunk, 4) != "data")
				chunk += 8 + BitConverter.ToInt32(bytes, chunk + 4);
			float length = (float)BitConverter.ToInt32(bytes, chunk + 4) / BitConverter.ToInt32(bytes, 28);
			return new AudioClip { name = Path.GetFileNameWithoutExtension(path), length = length };
		}
	}

	public static class Resources
	{
		/// <summary>
		/// The .wav files under Resources/path beside the program.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			var clips = new List<AudioClip>();
			if (Directory.Exists(folder))
			{
				foreach (string file in Directory.GetFiles(folder, "*.wav"))
					clips.Add(AudioClip.FromWav(file));
			}
			return clips.OfType<T>().ToArray();
		}
	}

	public static class AudioListener
	{
		static bool paused;

		public static bool pause
		{
			get { return paused; }
			set
			{
				if (paused != value)
					Debug.Log(value ? "Sound paused" : "Sound unpaused");
				paused = value;
			}
		}
	}

	public class AudioSource : Component
	{
		public bool playOnAwake = true, loop, ignoreListenerPause;
		public float volume = 1f, spatialBlend, minDistance = 1f, maxDistance = 500f;
		public AudioClip clip;

		bool playing, looping;
		float endTime;

		/// <summary>
		/// True until the clip's length has passed; a looping one until Stop.
		/// </summary>
		public bool isPlaying
		{
			get { return playing && (looping || Time.unscaledTime < endTime); }
		}

		public void Play()
		{
			Begin(clip, loop);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			Begin(clip, false);
		}

		void Begin(AudioClip sound, bool loops)
		{
			playing = true;
			looping = loops;
			endTime = Time.unscaledTime + sound.length;
			Debug.Log("Sound " + sound.name + " plays" + (loops ? " in a loop" : ""));
		}

		public void Stop()
		{
			if (isPlaying)
				Debug.Log("Sound " + clip.name + " stops");
			playing = false;
		}

		/// <summary>
		/// Plays on a temporary object that is destroyed when the clip ends.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			var source = new GameObject("One shot audio").AddComponent<AudioSource>();
			source.transform.localPosition = position;
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(source.gameObject, clip.length);
		}
	}
}
