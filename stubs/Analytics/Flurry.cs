// Stand-in for the Flurry analytics Unity plugin: only the members that FlurryAnalyticsBootstrap
// calls. There is no analytics server: an event of a started session is written to the console
// while logging is enabled; without a session nothing is sent.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Analytics
{
	public enum LogLevel
	{
		All
	}

	public interface IAnalytics
	{
		void SetLogLevel(LogLevel level);
		void StartSession(string iOSApiKey, string androidApiKey);
		void LogEvent(string eventName, Dictionary<string, string> parameters);
		void BeginLogEvent(string eventName);
		void EndLogEvent(string eventName);
	}

	/// <summary>
	/// The scene's instance of T, created when there is none.
	/// </summary>
	public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
					instance = FindObjectOfType<T>();
				if (instance == null)
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				return instance;
			}
		}
	}

	public class Flurry : MonoSingleton<Flurry>, IAnalytics
	{
		internal bool sessionActive;
		readonly Dictionary<string, float> timedEvents = new Dictionary<string, float>();

		public void SetLogLevel(LogLevel level)
		{
		}

		/// <summary>
		/// This build is the Android one: its key starts the session.
		/// </summary>
		public void StartSession(string iOSApiKey, string androidApiKey)
		{
			sessionActive = !string.IsNullOrEmpty(androidApiKey);
		}

		public void LogEvent(string eventName, Dictionary<string, string> parameters)
		{
			Send(eventName + " " + string.Join(", ", parameters));
		}

		public void BeginLogEvent(string eventName)
		{
			timedEvents[eventName] = Time.unscaledTime;
			Send(eventName + " started");
		}

		public void EndLogEvent(string eventName)
		{
			if (timedEvents.Remove(eventName, out float start))
				Send(eventName + " ended after " + Math.Round(Time.unscaledTime - start, 2) + " s");
		}

		void Send(string line)
		{
			if (sessionActive && FlurryAndroid.logEnabled)
				Debug.Log("Analytics: " + line);
		}
	}

	public static class FlurryAndroid
	{
		internal static bool logEnabled;

		public static void SetLogEnabled(bool enabled)
		{
			logEnabled = enabled;
		}

		/// <summary>
		/// Nothing crashes into a report here, so there is nothing to capture.
		/// </summary>
		public static void SetCaptureUncaughtExceptions(bool capture)
		{
		}

		public static bool IsSessionActive()
		{
			return MonoSingleton<Flurry>.Instance.sessionActive;
		}
	}
}
