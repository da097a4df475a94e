// Engine stand-in: a plain replacement for Unity's scene manager. Scenes are registered by the
// host with the code that builds them, in build order; a load happens at the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	public static class SceneManager
	{
		static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
		static int active = -1, pending = -1;

		/// <summary>
		/// The host's scene list, with no public Unity form: the next build index gets this scene.
		/// </summary>
		public static void AddScene(string name, Action build)
		{
			scenes.Add((name, build));
		}

		public static void LoadSceneAsync(string sceneName)
		{
			LoadSceneAsync(scenes.FindIndex(s => s.name == sceneName));
		}

		public static void LoadSceneAsync(int sceneBuildIndex)
		{
			pending = sceneBuildIndex;
		}

		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = active, name = active < 0 ? null : scenes[active].name };
		}

		/// <summary>
		/// Destroys the active scene's objects, then builds the pending one and makes it active.
		/// </summary>
		internal static void LoadPending()
		{
			if (pending < 0)
				return;
			foreach (var go in Engine.objects.ToArray())
				Object.Destroy(go);
			Engine.destroys.Clear();
			active = pending;
			pending = -1;
			Debug.Log("Scene " + scenes[active].name + " loaded");
			Engine.Build(scenes[active].build);
		}
	}
}
