// Stand-in for UnityEngine.Resources: text files from Resources/ beside the program, assets the host registered, blank art.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> s_dicAssets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset) { s_dicAssets[path] = asset; }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		static Object Load(string _strPath, Type _type)
		{
			Object asset;
			if (s_dicAssets.TryGetValue(_strPath, out asset) && _type.IsInstanceOfType(asset))
				return asset;

			if (_type.IsAssignableFrom(typeof(TextAsset)))
			{
				string strDir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(_strPath));
				string strName = Path.GetFileName(_strPath);
				if (Directory.Exists(strDir))
				{
					foreach (string strFile in Directory.GetFiles(strDir, strName + ".*"))
					{
						if (Path.GetFileNameWithoutExtension(strFile) == strName)
							return new TextAsset(File.ReadAllBytes(strFile)) { name = strName };
					}
				}
			}

			// missing art: a blank placeholder named after the path
			if (_type == typeof(Texture) || _type == typeof(Texture2D))
				return new Texture2D(100, 100) { name = _strPath };
			if (_type == typeof(AudioClip))
				return new AudioClip { name = _strPath, length = 1f };
			return null;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}
}
