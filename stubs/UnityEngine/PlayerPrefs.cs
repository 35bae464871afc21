// Stand-in for UnityEngine.PlayerPrefs: strings kept in memory, saved to a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.dat";

		static Dictionary<string, string> s_dicPrefs;
		static string s_strLoadedFrom;

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (s_dicPrefs == null || s_strLoadedFrom != Application.persistentDataPath)
					Load();
				return s_dicPrefs;
			}
		}

		// Drops the in-memory copy; the next use reads the file again.
		public static void DropCache() { s_dicPrefs = null; }

		static void Load()
		{
			s_strLoadedFrom = Application.persistentDataPath;
			s_dicPrefs = new Dictionary<string, string>();
			string strPath = Path.Combine(s_strLoadedFrom, FileName);
			if (!File.Exists(strPath))
				return;
			using (BinaryReader reader = new BinaryReader(File.OpenRead(strPath)))
			{
				int iCount = reader.ReadInt32();
				for (int i = 0; i < iCount; ++i)
				{
					string strKey = reader.ReadString();
					s_dicPrefs[strKey] = reader.ReadString();
				}
			}
		}

		/// <summary>
		/// Only this call writes the file; Unity also writes on quit, and keeps prefs in its own
		/// per-platform store.
		/// </summary>
		public static void Save()
		{
			Dictionary<string, string> dicPrefs = Prefs;
			Directory.CreateDirectory(s_strLoadedFrom);
			using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(s_strLoadedFrom, FileName))))
			{
				writer.Write(dicPrefs.Count);
				foreach (KeyValuePair<string, string> pair in dicPrefs)
				{
					writer.Write(pair.Key);
					writer.Write(pair.Value);
				}
			}
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) { Prefs[key] = value; }
	}
}
