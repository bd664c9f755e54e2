// Stand-in for the Unity engine: SceneManager. Scenes are not data here: loading one destroys every object not kept by
// DontDestroyOnLoad, then raises sceneLoaded, where the host builds the new scene's objects.
using System;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static string pending;

		public static event Action<string> sceneLoaded;

		// During a frame the load happens at the end of that frame; outside a frame, at once.
		public static void LoadScene(string sceneName)
		{
			if (Host.inFrame) pending = sceneName;
			else Load(sceneName);
		}

		internal static void ApplyPending()
		{
			string name = pending;
			pending = null;
			if (name != null) Load(name);
		}

		static void Load(string sceneName)
		{
			foreach (GameObject go in Host.objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.kept) Object.Destroy(go);
			sceneLoaded?.Invoke(sceneName);
		}

		internal static void Reset() { pending = null; sceneLoaded = null; }
	}
}
