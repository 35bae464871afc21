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

		/// <summary>
		/// Unity gives null for a path with no asset, but here a missing Texture or AudioClip still
		/// comes back as a placeholder.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			Object asset;
			if (s_dicAssets.TryGetValue(path, out asset) && asset is T)
				return (T)asset;

			if (typeof(T) == typeof(TextAsset))
			{
				string strDir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
				string strName = Path.GetFileName(path);
				if (Directory.Exists(strDir))
				{
					foreach (string strFile in Directory.GetFiles(strDir, strName + ".*"))
					{
						if (Path.GetFileNameWithoutExtension(strFile) == strName)
							return new TextAsset(File.ReadAllBytes(strFile)) { name = strName } as T;
					}
				}
			}

			// missing art: a blank placeholder named after the path
			if (typeof(T) == typeof(Texture))
				return new Texture2D(100, 100) { name = path } as T;
			if (typeof(T) == typeof(AudioClip))
				return new AudioClip { name = path, length = 1f } as T;
			return null;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}
}
