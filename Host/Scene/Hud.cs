/*
 * Builds the HUD under _root and hands its parts to UIManager. Some parts go through public fields
 * and others through Build.Set, which sets a field by name and throws MissingFieldException if the
 * script has no such field. Tweens made here stay off until the scripts play them. The bottom bar
 * has to exist before ShareRewardEffect is made, since that object hangs under the bar's camera
 * button.
 */
using System;
using UnityEngine;

// The HUD (currencies, per tap, per second), the tooltip, the tutorial hints and the bottom bar.
public static class Hud
{
	public static void Create(GameObject _root, UIManager _uim)
	{
		GameObject top = Build.Go(_root, "Top", 0f, 586f);
		UI_Money money = Build.Add<UI_Money>(top);
		UILabel myMoney = Build.Label(top, "Electricity");
		// When played, this scales the electricity label from 1.2 back to 1 over one second.
		Build.Scale(myMoney.gameObject, 1.2f, 1.2f, 1f);
		Build.Set(money, "MyMoney", myMoney);
		GameObject seed = Build.Go(top, "SunSeed", -250f, -60f);
		Build.Set(money, "MySeed", Build.Label(seed, "Value"));
		GameObject poo = Build.Go(top, "Poo", 0f, -60f);
		Build.Set(money, "ImgPoo", Build.Sprite(poo, "Icon", "Icon_Poo_0"));
		Build.Set(money, "MyPoo", Build.Label(poo, "Value"));
		GameObject sprout = Build.Go(top, "Sprout", 250f, -60f);
		Build.Set(money, "MySprout", Build.Label(sprout, "Value"));
		GameObject info = Build.Go(top, "Info", 0f, -110f);
		Build.Set(money, "ChargePerClick", Build.Label(info, "PerTap"));
		Build.Set(money, "ChargePerSec", Build.Label(info, "PerSec"));
		Build.Set(money, "MenuDefaultInfo", info);
		Build.Set(money, "MenuOtherInfo", Build.Label(top, "OtherInfo", "", false));
		_uim.MenuInfomation = money;

		GameObject tip = Build.Go(_root, "Tooltip", 0f, -450f, false);
		Build.Add<UISprite>(tip).spriteName = "Tooltip";
		UI_BotToolTip tooltip = Build.Add<UI_BotToolTip>(tip);
		Build.Set(tooltip, "txtTooltip", Build.Label(tip, "Text"));
		// When played, the tooltip stays fully visible for one second, fades out over the next
		// second, and then tooltip.End runs.
		TweenAlpha fade = Build.Tween<TweenAlpha>(tip);
		fade.from = 1f;
		fade.to = 0f;
		fade.delay = 1f;
		fade.duration = 1f;
		fade.SetOnFinished(tooltip.End);
		Build.Set(tooltip, "tweenAlpha", fade);
		_uim.BotTooltip = tooltip;

		GameObject tuto = Build.Go(_root, "Tutorial");
		_uim.Tutorial = Build.Add<UI_Tutorial>(tuto);
		Build.Set(_uim.Tutorial, "TutorialGoal_Text", Build.Label(tuto, "Goal"));
		Build.Set(_uim.Tutorial, "TutorialHelp_Img", Build.Sprite(tuto, "Help", "Icon_finger"));
		Build.Set(_uim.Tutorial, "TutorialHelp_TAP_Obj", Build.Go(tuto, "Tap", 0f, -300f));

		GameObject bar = Build.Go(_root, "BotButtons", 0f, -580f);
		Array types = Enum.GetValues(typeof(BotButton));
		// The array has room for every BotButton value except one, the none_512 value the loop
		// skips.
		UI_BotButton[] buttons = new UI_BotButton[types.Length - 1];
		int iCount = 0;
		foreach (BotButton type in types)
		{
			if (BotButton.none_512 == type)
				continue;
			// Buttons sit in seven columns 100 units apart, starting at x -300: the first is at
			// -300, the seventh at 300, and an eighth would be back at -300.
			GameObject go = Build.Go(bar, type.ToString(), -300f + 100f * (iCount % 7), 0f);
			Build.Add<UISprite>(go).spriteName = "Button1";
			UI_BotButton button = Build.Add<UI_BotButton>(go);
			Build.Set(button, "BtnType", type);
			buttons[iCount++] = button;
		}
		Build.Set(_uim, "Button", buttons);
		Build.Set(_uim, "NormalColor", Color.white);
		Build.Set(_uim, "ActiveColor", new Color(1f, 0.85f, 0.3f));
		Build.Set(_uim, "DeactiveColor", Color.gray);
		// The camera button is found by its name, which is BotButton.camera.ToString(), so the
		// loop above must already have made it.
		_uim.ShareRewardEffect = Build.Go(bar.transform.Find(BotButton.camera.ToString()).gameObject, "ShareReward");
	}
}
