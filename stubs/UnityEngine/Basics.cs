// Engine stand-in: plain replacements for the small Unity types that the project's scripts call.
// Debug writes to the console; PlayerPrefs are kept in memory for the run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public static Vector3 zero
		{
			get { return new Vector3(); }
		}
	}

	public class Sprite : Object
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		/// <summary>
		/// The context object is ignored here and only the message is printed, whereas Unity uses
		/// the context to link the logged error to that object in the editor.
		/// </summary>
		public static void LogError(object message, Object context)
		{
			LogError(message);
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }

		public static float unscaledTime { get; internal set; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// From min, inclusive, to max, exclusive.
		/// </summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log(gameObject.name + " particles start");
		}

		public void Stop()
		{
			isPlaying = false;
			Debug.Log(gameObject.name + " particles stop");
		}
	}
}
