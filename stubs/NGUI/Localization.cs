// Stand-in for NGUI's Localization: reads Resources/Localization.txt (a header row KEY,English,..., then one row per key); a new language reaches the UI roots' UILocalize labels.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string[]> mDictionary;
	static string[] mLanguages;
	static string mLanguage = "English";

	public static string language
	{
		get { return mLanguage; }
		set
		{
			mLanguage = value;
			foreach (UIRoot root in UIRoot.list)
			{
				foreach (UILocalize localize in root.gameObject.GetComponentsInChildren<UILocalize>())
					localize.OnLocalize();
			}
		}
	}

	public static string Get(string key)
	{
		if (mDictionary == null)
			Load();

		string[] values;
		if (!mDictionary.TryGetValue(key, out values))
			return key;

		int iIndex = Array.IndexOf(mLanguages, mLanguage);
		string strValue = iIndex > 0 && iIndex < values.Length ? values[iIndex] : "";
		if (strValue.Length == 0 && values.Length > 1)
			strValue = values[1];
		return strValue.Replace("\\n", "\n");
	}

	// Forgets the table and the language, for a fresh start.
	public static void Reload()
	{
		mDictionary = null;
		mLanguage = "English";
	}

	static void Load()
	{
		mDictionary = new Dictionary<string, string[]>();
		mLanguages = new string[0];
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null)
			return;

		List<string[]> rows = ReadCSV(asset.text);
		mLanguages = rows[0];
		for (int i = 1; i < rows.Count; ++i)
		{
			if (rows[i][0].Length > 0)
				mDictionary[rows[i][0]] = rows[i];
		}
	}

	// Comma separated; a quoted field may hold commas, line breaks and "" for a quote.
	static List<string[]> ReadCSV(string _strText)
	{
		List<string[]> rows = new List<string[]>();
		List<string> row = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool bQuoted = false;
		for (int i = 0; i < _strText.Length; ++i)
		{
			char c = _strText[i];
			if (bQuoted)
			{
				if (c != '"')
					cell.Append(c);
				else if (i + 1 < _strText.Length && _strText[i + 1] == '"')
					cell.Append(_strText[++i]);
				else
					bQuoted = false;
			}
			else if (c == '"')
				bQuoted = true;
			else if (c == ',' || c == '\n')
			{
				row.Add(cell.ToString());
				cell.Length = 0;
				if (c == '\n')
				{
					rows.Add(row.ToArray());
					row.Clear();
				}
			}
			else if (c != '\r')
				cell.Append(c);
		}
		if (cell.Length > 0 || row.Count > 0)
		{
			row.Add(cell.ToString());
			rows.Add(row.ToArray());
		}
		return rows;
	}
}
