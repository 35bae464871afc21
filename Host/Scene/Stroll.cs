/*
 * Builds the stroll minigame as an inactive Game_Stroll object under the root and hands it to the
 * UIManager by field name. The StrollManager gets three things: the walking mouse, a
 * FallingObjManager holding the falling-object and score-effect prefabs, and a StrollInfo with
 * three score groups (best, last and playing). All of these are wired through Build.Set by member
 * name, so the strings here must match the members of those classes.
 */
using UnityEngine;

// The stroll minigame: the walking mouse, the falling objects and their score effect, and the score board.
public static class Stroll
{
	public static GameObject Create(GameObject _root, UIManager _uim)
	{
		GameObject stroll = Build.Go(_root, "Game_Stroll", false);
		Build.Set(_uim, "Game_Stroll", stroll);
		StrollManager strollMgr = Build.Add<StrollManager>(stroll);

		GameObject mouse = Build.Go(stroll, "Mouse", 0f, -450f);
		GameObject sprite = Build.Go(mouse, "Sprite");
		Build.Add<UISprite>(sprite);
		// The sprite child carries the UI_SpriteAni the mouse drives. The next line reads the
		// Mouse_Stroll back with GetComponent to give it to the manager.
		Build.Set(Build.Add<Mouse_Stroll>(mouse), "MouseSprite", Build.Add<UI_SpriteAni>(sprite));
		Build.Set(strollMgr, "Mouse_Main", mouse.GetComponent<Mouse_Stroll>());

		GameObject objects = Build.Go(stroll, "Objects", 0f, -450f);
		FallingObjManager objMgr = Build.Add<FallingObjManager>(objects);
		GameObject fall = Build.Prefab("FallingObj");
		FallingObj fallObj = Build.Add<FallingObj>(fall);
		Build.Set(fallObj, "ImgObj", Build.Add<UISprite>(fall));
		// When a falling object disappears, it shrinks from its current scale to zero in 0.15 s.
		TweenScale disappear = Build.Tween<TweenScale>(fall);
		disappear.to = Vector3.zero;
		disappear.duration = 0.15f;
		Build.Set(fallObj, "DisappearTween", disappear);
		Build.Set(objMgr, "ObjFallingPrefab", fallObj);

		ScoreEffect effect = Playground.TextEffect<ScoreEffect>("ScoreEffect");
		// The effect colours good catches yellow and bad ones light red.
		Build.Set(effect, "Good", Color.yellow);
		Build.Set(effect, "Bad", new Color(1f, 0.3f, 0.3f));
		Build.Set(objMgr, "effectPrefab", effect);
		Build.Set(strollMgr, "ObjManager", objMgr);

		// the best score with play, leaderboard and the bottom bar's playground button; the last score; the score while playing
		GameObject info = Build.Go(stroll, "Info", 0f, 300f);
		StrollInfo strollInfo = Build.Add<StrollInfo>(info);
		strollInfo.BastObj = Build.Go(info, "Best");
		strollInfo.BastScore = Build.Label(strollInfo.BastObj, "Score");
		strollInfo.BastEffectObj = Build.Go(strollInfo.BastObj, "New", false);
		Build.OnClick(Build.Go(strollInfo.BastObj, "Play", 0f, -300f), strollInfo, "OnBtnEvent_Play");
		Build.OnClick(Build.Go(strollInfo.BastObj, "Leaderboard", 250f, 100f), strollMgr, "BtnEvent_ShowLeaderboard");
		GameObject home = Build.Go(strollInfo.BastObj, BotButton.playgrund.ToString(), -250f, 100f);
		Build.Add<UISprite>(home).spriteName = "Button1";
		Build.Set(Build.Add<UI_BotButton>(home), "BtnType", BotButton.playgrund);
		// The Current and Playing groups start hidden, as does the New marker under Best, so only
		// the best score and its buttons show at first.
		strollInfo.CurrentObj = Build.Go(info, "Current", 0f, -100f, false);
		strollInfo.CurrentScore = Build.Label(strollInfo.CurrentObj, "Score");
		strollInfo.CurrentCombo = Build.Label(strollInfo.CurrentObj, "Combo");
		strollInfo.CurrentTotalScore = Build.Label(strollInfo.CurrentObj, "Total");
		strollInfo.PlayObj = Build.Go(info, "Playing", false);
		strollInfo.PlayScore = Build.Label(strollInfo.PlayObj, "Score");
		strollInfo.PlayComboObj = Build.Go(strollInfo.PlayObj, "Combo", false);
		strollInfo.PlayCombo = Build.Label(strollInfo.PlayComboObj, "Count");
		Build.Set(strollMgr, "Info", strollInfo);
		return stroll;
	}
}
