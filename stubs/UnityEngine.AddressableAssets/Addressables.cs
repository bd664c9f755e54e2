// Stand-in for Unity's Addressables: text assets are read from AddressableAssets/<key>.* beside the game assembly
// (.bytes -> bytes, else text); GameObject "prefabs" are the ones the host registered (RegisterPrefab), copied.
// Results are null when there is no such asset.
using System;
using System.IO;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
	public static class Addressables
	{
		static readonly System.Collections.Generic.Dictionary<string, GameObject> s_prefabs =
			new System.Collections.Generic.Dictionary<string, GameObject>();

		static Addressables() { Host.Resetting += () => s_prefabs.Clear(); }

		// Host extra: the prefab that Instantiate<GameObject>(key) copies; it leaves the scene and becomes an asset
		public static void RegisterPrefab(string key, GameObject prefab)
		{
			if (prefab != null) prefab.MakeAsset();
			s_prefabs[key] = prefab;
		}

		public static AsyncOperationHandle<TObject> LoadAsset<TObject>(object key)
		{
			return new AsyncOperationHandle<TObject>((TObject)Load(typeof(TObject), key, false));
		}

		public static AsyncOperationHandle<TObject> Instantiate<TObject>(object key)
		{
			return new AsyncOperationHandle<TObject>((TObject)Load(typeof(TObject), key, true));
		}

		// Nothing is cached here: each load reads its asset anew, so a released handle or asset holds nothing more
		public static void Release<TObject>(TObject handleOrAsset)
		{
		}

		public static bool ReleaseInstance(Object instance)
		{
			if (instance == null) return false;
			Object.Destroy(instance);
			return true;
		}

		static object Load(Type type, object key, bool instantiate)
		{
			string name = key == null ? null : key.ToString();
			if (string.IsNullOrEmpty(name)) return null;
			if (type == typeof(TextAsset)) return ReadTextAsset(name);
			if (type == typeof(GameObject)) {
				GameObject prefab;
				if (!s_prefabs.TryGetValue(name, out prefab) || prefab == null) return null;
				return instantiate ? Object.Instantiate(prefab) : prefab;
			}
			// Types other than TextAsset and GameObject always give null in this stub, while
			// Unity's Addressables loads any asset type.
			return null;
		}

		static TextAsset ReadTextAsset(string key)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "AddressableAssets");
			if (!Directory.Exists(dir) || key.IndexOfAny(new[] { '*', '?' }) >= 0) return null;
			string[] files = Directory.GetFiles(dir, key + ".*");
			if (files.Length == 0) return null;
			Array.Sort(files, StringComparer.Ordinal);
			string file = files[0];
			if (Path.GetExtension(file).Equals(".bytes", StringComparison.OrdinalIgnoreCase)) return new TextAsset(File.ReadAllBytes(file));
			return new TextAsset(File.ReadAllText(file));
		}
	}
}
