// Stand-in for UnityEngine.Resources (the Unity engine is not rebuilt): Load returns what the host
// registered for a path, or else a blank placeholder of the asked type named after the path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>The host's part: makes an asset loadable under a path (a GameObject becomes a prefab).</summary>
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go) Engine.MakeAsset(go);
			assets[path] = asset;
		}

		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			if (assets.TryGetValue(path, out Object found) && type.IsInstanceOfType(found)) return found;
			Object blank;
			if (type == typeof(GameObject) || type == typeof(Object)) blank = new GameObject(path, false);
			else if (typeof(Component).IsAssignableFrom(type)) blank = new GameObject(path, false).AddComponent(type);
			else blank = (Object)Activator.CreateInstance(type);
			blank.name = path.Substring(path.LastIndexOf('/') + 1);
			return blank;
		}

		internal static void Reset() { assets.Clear(); }
	}
}
