using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

// The engine's part: builds the scene, starts the game, runs the frames and passes the player's input.
public static class Game
{
	static List<GameObject> s_listRoots = new List<GameObject>();
	static Intro s_Intro;

	// a fresh start on the saves in _strDataDir; runs frames until the title can be touched; returns the title's steps
	public static string Start(string _strDataDir, int _iSeed = 0)
	{
		// A scene load re-runs this whole start (see the Loader below), so every step here must
		// leave the same state as a first start.
		EngineLoop.Reset();
		// Any scene change the game asks for restarts from scratch with the same data folder and
		// seed.
		UnityEngine.SceneManagement.SceneManager.Loader = delegate { Start(_strDataDir, _iSeed); };
		// Set before anything reads saves, so the new scene loads from and writes to _strDataDir.
		Application.persistentDataPath = _strDataDir;
		PlayerPrefs.DropCache();
		Localization.Reload();
		// what the game keeps in statics would outlive the old scene
		foreach (Type type in new Type[] { typeof(GameData), typeof(FarmManager), typeof(UI_TabGroup) })
		{
			// Every static field of these types, private ones included, goes to null. This
			// includes GameData.gInstance, so the next GetInstance reloads all tables, and the
			// change events, so old handlers are dropped.
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				field.SetValue(null, null);
		}
		// These statics are not covered by the loop above, so they are reset one by one.
		WorkingObject.Workers = 0;
		Window_Interior.EventInteriorPreview = false;
		UIRoot.list.Clear();
		// A fixed seed makes random draws repeat from run to run.
		UnityEngine.Random.InitState(_iSeed);

		BuildScene();
		StringBuilder sb = new StringBuilder();
		UILabel step = Build.Find(s_Intro.gameObject, "txt_Step").GetComponent<UILabel>();
		// The loop stops after 300 frames even if the title still can't be started; the steps seen
		// so far are returned anyway.
		for (int i = 0; i < 300 && !s_Intro.CanStart(); ++i)
		{
			string strStep = step.text;
			EngineLoop.Step();
			// Only changes are kept, so a step shown for many frames is listed once.
			if (strStep != step.text)
				sb.Append(step.text).Append('\n');
		}
		// The result is empty if the step text never changed.
		return sb.ToString().TrimEnd('\n');
	}

	static void BuildScene()
	{
		// Cleared first because Find searches only the roots of the current scene.
		s_listRoots.Clear();
		Build.Prefabs = Build.Go(null, "Prefabs", false);

		GameObject managers = Build.Go(null, "Managers", false);
		Build.Child<TimeManager>(managers, "TimeManager");
		Build.Child<LocalDataManager>(managers, "LocalDataManager");
		GameManager gameMgr = Build.Child<GameManager>(managers, "GameManager");
		MouseManager mouseMgr = Build.Child<MouseManager>(managers, "MouseManager");
		Sound(managers);

		s_Intro = Title.Create();
		Build.Set(gameMgr, "IntroScene", s_Intro);

		GameObject ui = Build.Go(null, "UIRoot", false);
		Build.Add<UIRoot>(ui);
		UIManager uim = Build.Add<UIManager>(ui);
		Build.Child<Camera>(ui, "Camera");
		// OffSet and both layouts are set on uim before the Create calls below receive uim.
		uim.OffSet = Build.Go(ui, "OffSet");
		uim.Layout = Build.Child<UIWidget>(uim.OffSet, "Layout");
		uim.Layout_Top = Build.Child<UIWidget>(uim.OffSet, "Layout_Top");
		Hud.Create(ui, uim);
		Playground.Create(ui, uim, mouseMgr);
		Farm.Create(ui, uim);
		Stroll.Create(ui, uim);
		Menu.Create(ui, uim);
		Popups.Create(ui, uim);
		Shop.Create(ui, uim);

		GameObject fade = Build.Prefab("ChangeScene");
		Build.Add<UITexture>(fade);
		Build.Tween<TweenAlpha>(fade);
		Build.Set(uim, "Game_ChangeScenePrefab", Build.Add<UI_ChangeScene>(fade));

		// The roots are switched on only here, after every part is built and wired. Prefabs is
		// never added, so Find can't reach it.
		s_listRoots.AddRange(new GameObject[] { managers, ui, s_Intro.gameObject });
		foreach (GameObject root in s_listRoots)
			root.SetActive(true);
	}

	// SoundManager: its player prefab, the BGM and an effect clip per Sound_Fx
	static void Sound(GameObject _parent)
	{
		SoundManager sound = Build.Child<SoundManager>(_parent, "SoundManager");
		GameObject player = Build.Prefab("PlaySound");
		Build.Add<PlaySound>(player).Audio = Build.Add<AudioSource>(player);
		sound.PlaySoundPrefab = player.GetComponent<PlaySound>();
		sound.BGMSounds = new AudioClip[] { Resources.Load<AudioClip>("Sound/BGM") };
		// There is one clip per Sound_Fx name, in the order of the enum's values, loaded from
		// "Sound/<name>". A missing file leaves null in its slot.
		string[] strFx = Enum.GetNames(typeof(Sound_Fx));
		sound.EffectSounds = new AudioClip[strFx.Length];
		for (int i = 0; i < strFx.Length; ++i)
			sound.EffectSounds[i] = Resources.Load<AudioClip>("Sound/" + strFx[i]);
	}

	/// <summary>
	/// The path is a root name, then an optional '/' and a path below that root. For example,
	/// "UIRoot/Top/Info" finds Top/Info under UIRoot. The result is null if no root has that name.
	/// </summary>
	public static GameObject Find(string _strPath)
	{
		int iSlash = _strPath.IndexOf('/');
		string strRoot = iSlash < 0 ? _strPath : _strPath.Substring(0, iSlash);
		foreach (GameObject root in s_listRoots)
		{
			// The first root with the name wins.
			if (root.name == strRoot)
				return iSlash < 0 ? root : Build.Find(root, _strPath.Substring(iSlash + 1));
		}
		return null;
	}

	// _touch on the object under the finger, then one frame; only an active one can be touched
	static string Touch(string _strPath, Action<GameObject> _touch)
	{
		GameObject go = Find(_strPath);
		if (null == go)
			return "not found: " + _strPath;
		// activeInHierarchy is used, so an object under a hidden parent is refused too.
		if (!go.activeInHierarchy)
			return "not active: " + _strPath;
		_touch(go);
		// One frame runs after the touch, so its effects show before the next command. An empty
		// string means success.
		EngineLoop.Step();
		return string.Empty;
	}

	// press, release and click
	public static string Click(string _strPath)
	{
		return Touch(_strPath, delegate (GameObject _go)
		{
			UICamera.Press(_go, true);
			UICamera.Press(_go, false);
			UICamera.Click(_go);
		});
	}

	// the same with the finger at (_fX, _fY) on the screen, its centre being (0, 0)
	public static string Click(string _strPath, float _fX, float _fY)
	{
		// This maps centre-based coordinates to screen pixels: on a 720x1280 screen, (0, 0)
		// becomes (360, 640).
		UICamera.touchPos = new Vector2(_fX + Screen.width * 0.5f, _fY + Screen.height * 0.5f);
		string strOut = Click(_strPath);
		// Cleared so that later clicks without a position don't reuse this one.
		UICamera.touchPos = null;
		return strOut;
	}

	// press, keep pressing for _fSeconds, release (no click)
	public static string Hold(string _strPath, float _fSeconds)
	{
		return Touch(_strPath, delegate (GameObject _go)
		{
			UICamera.Press(_go, true);
			// Frames keep running while the press is held.
			EngineLoop.Run(_fSeconds);
			UICamera.Press(_go, false);
		});
	}

	// press, drag by (_fX, _fY), release
	public static string Drag(string _strPath, float _fX, float _fY)
	{
		return Touch(_strPath, delegate (GameObject _go)
		{
			UICamera.Press(_go, true);
			// A zero drag comes first, then the whole offset in one step.
			UICamera.Drag(_go, Vector2.zero);
			UICamera.Drag(_go, new Vector2(_fX, _fY));
			UICamera.Press(_go, false);
		});
	}

	// the keyboard types _strText into the input whose label is at _strPath
	public static string Type(string _strPath, string _strText)
	{
		// Only the label's text is set; no key or submit events are sent.
		return Touch(_strPath, delegate (GameObject _go) { _go.GetComponent<UILabel>().text = _strText; });
	}

	public static string Wait(float _fSeconds)
	{
		EngineLoop.Run(_fSeconds);
		return string.Empty;
	}

	// the object and its active children: name, label text, sprite or texture, alpha below 1, sound; "(off)" if the object itself is inactive
	public static string Show(string _strPath)
	{
		GameObject go = Find(_strPath);
		if (null == go)
			return "not found: " + _strPath;
		StringBuilder sb = new StringBuilder();
		Show(sb, go.transform, 0);
		return sb.ToString().TrimEnd('\n');
	}

	/// <summary>
	/// Indents two spaces per level. Inactive children are skipped entirely; only the starting
	/// object can print "(off)".
	/// </summary>
	static void Show(StringBuilder _sb, Transform _tr, int _iDepth)
	{
		_sb.Append(' ', _iDepth * 2).Append(_tr.name);
		if (!_tr.gameObject.activeSelf)
			_sb.Append(" (off)");
		UILabel label = _tr.GetComponent<UILabel>();
		if (null != label)
			_sb.Append(" \"").Append(("" + label.text).Replace("\n", "\\n")).Append('"');
		UISprite sprite = _tr.GetComponent<UISprite>();
		if (null != sprite && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
			_sb.Append(" [").Append(sprite.spriteName).Append(null != sprite.atlas ? " @" + sprite.atlas.name : "").Append(']');
		UITexture texture = _tr.GetComponent<UITexture>();
		if (null != texture && null != texture.mainTexture && null != texture.mainTexture.name)
			_sb.Append(" [").Append(texture.mainTexture.name.Substring(texture.mainTexture.name.LastIndexOf('/') + 1)).Append(']');
		UIWidget widget = _tr.GetComponent<UIWidget>();
		// Alpha is printed only below 1, with up to two decimals: 0.5 prints as "0.5", 0.333 as
		// "0.33".
		if (null != widget && widget.alpha < 1f)
			_sb.Append(" alpha ").Append(widget.alpha.ToString("0.##", CultureInfo.InvariantCulture));
		AudioSource audio = _tr.GetComponent<AudioSource>();
		if (null != audio && null != audio.clip)
			_sb.Append(" <").Append(audio.clip.name.Substring(audio.clip.name.LastIndexOf('/') + 1)).Append(audio.isPlaying ? " playing" : " stopped").Append(audio.mute ? " muted" : "").Append(" volume ").Append(audio.volume.ToString("0.##", CultureInfo.InvariantCulture)).Append('>');
		_sb.Append('\n');
		for (int i = 0; i < _tr.childCount; ++i)
		{
			if (_tr.GetChild(i).gameObject.activeSelf)
				Show(_sb, _tr.GetChild(i), _iDepth + 1);
		}
	}

	// the object's place on the screen, its centre being (0, 0)
	public static string Where(string _strPath)
	{
		GameObject go = Find(_strPath);
		if (null == go)
			return "not found: " + _strPath;
		// This is the transform's world position printed with one decimal, so 12.34 prints as
		// "12.3".
		Vector3 vPos = go.transform.position;
		return string.Format(CultureInfo.InvariantCulture, "{0:0.#} {1:0.#}", vPos.x, vPos.y);
	}

	// saves and ends
	public static void Quit()
	{
		EngineLoop.Quit();
	}

	// how many words each command needs, its own included
	static Dictionary<string, int> s_dicNeeds = new Dictionary<string, int> { { "click", 2 }, { "hold", 3 }, { "drag", 4 }, { "type", 2 }, { "wait", 2 }, { "show", 2 }, { "where", 2 } };

	// one command line; returns what to print
	public static string Run(string _strLine)
	{
		// Repeated spaces are dropped, so "click  A" is read as two words.
		string[] strArgs = _strLine.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (0 == strArgs.Length)
			return string.Empty;
		int iNeeds;
		// Only commands listed in s_dicNeeds are checked. "drag X 10" has 3 words against 4
		// needed; quit and unknown words pass.
		if (s_dicNeeds.TryGetValue(strArgs[0], out iNeeds) && strArgs.Length < iNeeds)
			return "missing arguments: " + _strLine.Trim();
		// the words after the path of click, hold and drag, and after wait, are numbers
		bool bNumbers = "click" == strArgs[0] || "hold" == strArgs[0] || "drag" == strArgs[0] || "wait" == strArgs[0];
		// Same length as strArgs, so a number's index matches its word's index. Slots that aren't
		// parsed stay 0.
		float[] fNumbers = new float[strArgs.Length];
		// The number for wait is word 1; for the others, numbers start after the path at word 2.
		for (int i = "wait" == strArgs[0] ? 1 : 2; bNumbers && i < strArgs.Length; ++i)
		{
			if (!float.TryParse(strArgs[i], NumberStyles.Float, CultureInfo.InvariantCulture, out fNumbers[i]))
				return "not a number: " + strArgs[i];
		}
		switch (strArgs[0])
		{
			// With fewer than 4 words, a single number after the path is parsed but ignored.
			case "click":	return 4 <= strArgs.Length ? Click(strArgs[1], fNumbers[2], fNumbers[3]) : Click(strArgs[1]);
			case "hold":	return Hold(strArgs[1], fNumbers[2]);
			case "drag":	return Drag(strArgs[1], fNumbers[2], fNumbers[3]);
			// The text is rejoined with single spaces, so runs of spaces in it become one.
			case "type":	return Type(strArgs[1], string.Join(" ", strArgs, 2, strArgs.Length - 2));
			case "wait":	return Wait(fNumbers[1]);
			case "show":	return Show(strArgs[1]);
			case "where":	return Where(strArgs[1]);
			case "quit":	Quit(); return string.Empty;
		}
		return "unknown command: " + strArgs[0];
	}
}
