/*
 * Builds the title screen and two story prefabs. Create makes an inactive Intro root and gives
 * Intro its hidden objects, labels and a start button wired to OnEventStart. It then builds the
 * event-subtitle and opening-cut-scene prefabs, so one call to Create registers all three. Both
 * prefabs get a subtitle box made by Box. The opening reads the names of its private nested enums
 * Img and CHTexture by reflection, so those enums decide how many pictures are made and which
 * textures load.
 */
using System;
using System.Reflection;
using UnityEngine;

// The title (Intro with its step label, version and start button) and the story prefabs: event subtitle and opening cut scene.
public static class Title
{
	public static Intro Create()
	{
		GameObject root = Build.Go(null, "Intro", false);
		Intro intro = Build.Add<Intro>(root);

		Build.Set(intro, "LorreRel", Build.Go(root, "LorreRel", false));
		Build.Set(intro, "RollingMouse", Build.Go(root, "RollingMouse", false));
		Build.Set(intro, "txt_Step", Build.Label(root, "txt_Step"));
		Build.Set(intro, "txt_Version", Build.Label(root, "txt_Version"));

		GameObject done = Build.Go(root, "Start", 0f, -400f, false);
		Build.Label(done, "Label", "Touch to start");
		Build.OnClick(done, intro, "OnEventStart");
		Build.Set(intro, "obj_Done", done);

		Subtitle();
		Opening();
		return intro;
	}

	// Prefab/SubtitlePrefab/EventSubTitle: Tui and the other one talking, and the subtitle box a click moves on
	static void Subtitle()
	{
		GameObject go = Build.Prefab("EventSubTitle", "Prefab/SubtitlePrefab/EventSubTitle");
		EventSubtitle subtitle = Build.Add<EventSubtitle>(go);

		GameObject charObj = Build.Go(go, "Char");
		Build.Tween<TweenPosition>(charObj).duration = 0.2f;
		EventSubtitle_Char talk = Build.Auto(Build.Add<EventSubtitle_Char>(charObj));
		// The array holds one face per Tui value and is indexed by the value's int, so the values
		// must run from 0 without gaps. With three values 0, 1 and 2 there are three slots, loaded
		// from Talk_Tui_ plus each value's name.
		Texture[] faces = new Texture[Enum.GetValues(typeof(EventSubtitle_Char.Tui)).Length];
		foreach (EventSubtitle_Char.Tui face in Enum.GetValues(typeof(EventSubtitle_Char.Tui)))
			faces[(int)face] = Resources.Load<Texture>("Prefab/SubtitlePrefab/Talk_Tui_" + face);
		Build.Set(talk, "FaceTexture", faces);
		Build.Set(subtitle, "Char", talk);
		Build.Set(subtitle, "SubtitleBox", Box(go));
	}

	static CutSceneSubtitle Box(GameObject _parent)
	{
		GameObject go = Build.Go(_parent, "SubtitleBox", 0f, -802f);
		CutSceneSubtitle box = Build.Add<CutSceneSubtitle>(go);
		// Build.Tween adds the TweenPosition. Its duration is then set through GetComponent, which
		// finds that same tween only while it is the first TweenPosition on this object.
		Build.Set(box, "tweenPos", Build.Tween<TweenPosition>(go));
		go.GetComponent<TweenPosition>().duration = 0.3f;
		Build.Auto(box);
		Build.OnClick(go, box, "OnSubtitleClickEvent");
		return box;
	}

	// Prefab/OpeningPrefab/OpeningCutScene: a picture per Img, the textures it flips between, the two animations, subtitles and skip
	static void Opening()
	{
		GameObject go = Build.Prefab("OpeningCutScene", "Prefab/OpeningPrefab/OpeningCutScene");
		OpeningCutScene opening = Build.Add<OpeningCutScene>(go);

		// Only NonPublic is passed, so a public or renamed Img would give null here, and
		// Enum.GetNames would then throw.
		string[] strImgs = Enum.GetNames(typeof(OpeningCutScene).GetNestedType("Img", BindingFlags.NonPublic));
		UITexture[] imgs = new UITexture[strImgs.Length];
		// Enum.GetNames lists names in value order, so imgs[i] matches the Img member of value i
		// when the values run from 0. Each child is created inactive.
		for (int i = 0; i < imgs.Length; ++i)
			imgs[i] = Build.Child<UITexture>(go, strImgs[i], false);
		// The fixed indexes 4, 5 and 10 get their tweens, so Img needs at least 11 names or these
		// lines throw.
		Build.Tween<TweenPosition>(imgs[4].gameObject);
		Build.Tween<TweenPosition>(imgs[5].gameObject);
		Build.Tween<TweenRotation>(imgs[5].gameObject);
		Build.Tween<TweenAlpha>(imgs[10].gameObject);
		Build.Set(opening, "img", imgs);

		string[] strTextures = Enum.GetNames(typeof(OpeningCutScene).GetNestedType("CHTexture", BindingFlags.NonPublic));
		Texture[] textures = new Texture[strTextures.Length];
		// Each texture loads from the opening folder under its CHTexture name. Load gives null
		// where no asset has that name.
		for (int i = 0; i < textures.Length; ++i)
			textures[i] = Resources.Load<Texture>("Prefab/OpeningPrefab/" + strTextures[i]);
		Build.Set(opening, "texture", textures);

		Animation ani = Build.Add<Animation>(go);
		// The two clips carry no curves, only a name and a 2 s length, and are added under those
		// same names.
		foreach (string strClip in new string[] { "opening_1", "opening_2" })
			ani.AddClip(new AnimationClip { name = strClip, length = 2f }, strClip);
		Build.Set(opening, "AniScene", ani);
		Build.Set(opening, "SubtitleBox", Box(go));
		Build.Auto(opening);
		Build.Localize(Build.Find(go, "Skip"), "Skip");
		Build.OnClick(Build.Find(go, "Skip"), opening, "OnSkip");
	}
}
