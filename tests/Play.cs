using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// The engine's state is static: tests run one at a time
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the start does: its scenes, its commands and the console they print to.
/// </summary>
static class Play
{
	const BindingFlags fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>
	/// With keys, sdk-keys.txt holds a key for both SDK ids and the analytics session is started.
	/// </summary>
	public static void Load(string scene, bool keys = false)
	{
		string path = Path.Combine(AppContext.BaseDirectory, "sdk-keys.txt");
		if (keys)
			File.WriteAllText(path, "MCcemk3840GV7656yJVU1103PDz=flurry-key\nEKKXihD11237667L4672=audience-key\n");
		else
			File.Delete(path);
		Program.RegisterScenes();
		SceneManager.LoadSceneAsync(scene);
		Engine.Frame(0.1f);
		if (keys)
			Output(() => { var analytics = FlurryAnalyticsBootstrap.Instance; Engine.Frame(0.1f); });
	}

	public static string Run(params string[] lines)
	{
		return Output(() => Array.ForEach(lines, Program.Run));
	}

	public static string Output(Action action)
	{
		var console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static int Count(string output, string line)
	{
		return output.Split(line).Length - 1;
	}

	public static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	public static T Get<T>(object obj, string field)
	{
		return (T)obj.GetType().GetField(field, fields).GetValue(obj);
	}

	public static void Set(object obj, string field, object value)
	{
		obj.GetType().GetField(field, fields).SetValue(obj, value);
	}
}
