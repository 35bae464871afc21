// Stand-in for UnityEngine.PlayerPrefs: kept in memory, saved to a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.dat";

		static Dictionary<string, object> s_dicPrefs;
		static string s_strLoadedFrom;

		static Dictionary<string, object> Prefs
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
			s_dicPrefs = new Dictionary<string, object>();
			string strPath = Path.Combine(s_strLoadedFrom, FileName);
			if (!File.Exists(strPath))
				return;
			using (BinaryReader reader = new BinaryReader(File.OpenRead(strPath)))
			{
				int iCount = reader.ReadInt32();
				for (int i = 0; i < iCount; ++i)
				{
					string strKey = reader.ReadString();
					switch (reader.ReadByte())
					{
						case 0: s_dicPrefs[strKey] = reader.ReadInt32(); break;
						case 1: s_dicPrefs[strKey] = reader.ReadSingle(); break;
						default: s_dicPrefs[strKey] = reader.ReadString(); break;
					}
				}
			}
		}

		public static void Save()
		{
			Dictionary<string, object> dicPrefs = Prefs;
			Directory.CreateDirectory(s_strLoadedFrom);
			using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(s_strLoadedFrom, FileName))))
			{
				writer.Write(dicPrefs.Count);
				foreach (KeyValuePair<string, object> pair in dicPrefs)
				{
					writer.Write(pair.Key);
					if (pair.Value is int)
					{
						writer.Write((byte)0);
						writer.Write((int)pair.Value);
					}
					else if (pair.Value is float)
					{
						writer.Write((byte)1);
						writer.Write((float)pair.Value);
					}
					else
					{
						writer.Write((byte)2);
						writer.Write((string)pair.Value);
					}
				}
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void DeleteAll() { Prefs.Clear(); }
	}
}
