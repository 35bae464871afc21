/*
 * Drives the game's on-screen UI. UI_Init sizes the layout widgets to the screen's aspect ratio,
 * lights the bottom buttons and enters the Playground scene. ChangeScene records the new scene at
 * once but spawns a fade object, and only that fade's callback swaps the three scene roots and
 * resets Button_flag. Windows open through OpenMenu, which first closes everything tracked in
 * windowOpenList. ActiveMenu also slides the menu panel and tracks EMenuState through
 * tween-finished callbacks. Bottom-button handlers check GameData event gates, set the title label
 * and button colors, then open a window, while the Try* methods forward to sub-managers and skip a
 * null reference.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// The scenes whose root objects ChangeScene swaps between; the current one is held in
/// CurGameScene.
/// </summary>
public enum EGameScene
{
	Playground,
	Farm,
	Stroll
}

/// <summary>
/// Reached elsewhere through MonoSingleton&lt;UIManager&gt;.instance, which this class also uses on
/// itself from several button handlers.
/// </summary>
public class UIManager : MonoSingleton<UIManager>
{

    public GameObject OffSet;

    static int i;
    /// <summary>
    /// Set in UI_Init when the screen is taller than 9:16, e.g. width 1080 gives 1080 / 9 * 16 =
    /// 1920, so a height of 2160 sets it true.
    /// </summary>
    public bool NeedCellScale = false;

	//2017 05 11 백그라운드 배치 변경으로 인한 추가
	public UIWidget Layout;
	public UIWidget Layout_Top;
 
	[SerializeField] private UI_ChangeScene		Game_ChangeScenePrefab;

	[SerializeField] private GameObject 			Game_Playground;
	[SerializeField] private GameObject 			Game_Farm;
	[SerializeField] private GameObject  		Game_Stroll; // 산책

	[SerializeField] private UIWindow[]				WindowList;
	[SerializeField] private UI_TabGroup			WindowTabGroup;
	[SerializeField] private UI_BackBtn				WindowBackBtn;
	[SerializeField] private UILabel				WindowLabel;
	/// <summary>
	/// ActiveWindowLabel uses this position normally and Label_PosWithBackBtn when a back button
	/// shares the header.
	/// </summary>
	private Vector3									Label_Pos			= new Vector3 (-341,   -2, 0.0f);
	private Vector3									Label_PosWithBackBtn = new Vector3 (-278, -2, 0.0f);
	/// <summary>
	/// OpenMenu looks a window up here first and falls back to WindowList indexed by the WindowType
	/// value.
	/// </summary>
	private Dictionary<WindowType, UIWindow>		windowObjDic		= new Dictionary<WindowType, UIWindow>();
	/// <summary>
	/// Windows opened by OpenMenu; CloseWindowAll closes and clears them and WindowRefresh
	/// refreshes them.
	/// </summary>
	private List< UIWindow >						windowOpenList		= new List<UIWindow>();
	/// <summary>
	/// Starts as Playground, which the early-return guard in ChangeScene compares against.
	/// </summary>
	private EGameScene		 						CurGameScene		= EGameScene.Playground;

	[SerializeField] private TweenPosition			MenuObject;
	[SerializeField] private Vector3 				MenuOnPos;
	[SerializeField] private Vector3				MenuOffPos;
	[SerializeField] private TweenPosition			PlaygroundObject;
	[SerializeField] private Vector3				PlaygroundOnPos;
	[SerializeField] private Vector3				PlaygroundOffPos;
    public  Vector3 CellScale = new Vector3(0.9f, 0.9f);
	/// <summary>
	/// Moves CLOSE -&gt; OPENNING -&gt; OPEN -&gt; CLOSEING -&gt; CLOSE; ActiveMenu starts a slide
	/// only from CLOSE or OPEN, and the tween callbacks finish each transition.
	/// </summary>
	private MenuState								EMenuState			= MenuState.CLOSE;

	[SerializeField] private UI_BotButton[]			Button;
	[SerializeField] private Color					NormalColor;
	[SerializeField] private Color					ActiveColor;
	[SerializeField] private Color					DeactiveColor;

	[SerializeField] private UITexture				Wheel;



	[SerializeField] public BackgroundManager		BackgroundParent;
	[SerializeField] public BowlManger   BowlManager;
	[SerializeField] public PooManager PooManager;
	[SerializeField] private LampManager			LampManager;
	[SerializeField] private PlaygroundEffectManager EffectManager;
	[SerializeField] private CatManager				CatMgr;
	[SerializeField] private SpiderManager			SpiderMgr;
	[SerializeField] public PopUpManager			PopUpMgr;
	[SerializeField] private UI_Cycle				Cycle;
	public UI_Tutorial 	Tutorial;
	public UI_Money 	MenuInfomation;
	public UI_BotToolTip BotTooltip;
	public CostumeBook CostumeBookManager;

	public GameObject ShareRewardEffect;
    
	/// <summary>
	/// Same value ChangeSceneToPlayground assigns; whatever value is current is what
	/// ActiveBotButton receives.
	/// </summary>
	int Button_flag 					= 2363407;

	// Init
	public void UI_Init ()
	{
        // Width / 9 * 16 is the height a 9:16 screen of this width would have, so a greater real
        // height means a taller screen.
        NeedCellScale = ((Screen.width / 9f * 16f)<Screen.height);
		 // Taller than 9:18.5, e.g. 1080 x 2340, since 1080 / 9 * 18.5 = 2220 < 2340. The screen
		 // heights cancel, so height is about 1350 - 70 = 1280 and width is 1350 * 1080 / 2340,
		 // truncated to 623.
		 if ((Screen.width / 9f * 18.5f)<Screen.height)
		{
			UIRoot.list[0].manualHeight = 1350;
			OffSet.transform.localPosition = new Vector3 (0,-25);
			var height = (int)((1350f / Screen.height) * Screen.height) - 70;
			var width = (int)((1350f / Screen.height) * Screen.width);
			Layout.SetDimensions(width, height);
			Layout_Top.SetDimensions(width, height);
		}
		else
		{
			// Other screens use a 1280 reference height, e.g. 1080 x 1920 gives 1280 x 720 for
			// both layouts.
			var height = (int)( ( 1280f / Screen.height) * Screen.height);
			var width = (int)( ( 1280f / Screen.height) * Screen.width);
			Layout.SetDimensions(width, height);
			Layout_Top.SetDimensions(width, height);
		}

		// 초기값, 플레이그라운드씬 버튼 활성화
		ActiveBotButton(Button_flag);

		// 초기상태는 플레이그라운드
		ChangeScene(EGameScene.Playground);
		// 공유 보상 이펙트 체크
		CheckShareRewardEffect();
	}

	/// <summary>
	/// Both branches close all open windows first, so afterwards windowOpenList holds only this
	/// window. The fallback indexes WindowList by the enum value, so the array order must match
	/// WindowType. _params are handed to Window.Open unchanged.
	/// </summary>
	public void OpenMenu(WindowType _eType, params int[] _params)
	{
		UIWindow Window;

		// 다시 오픈
		if (windowObjDic.TryGetValue(_eType, out Window))
		{
			CloseWindowAll();
			Window.Open(_params);
			windowOpenList.Add(Window);
		}
		else
		{
			CloseWindowAll();
			Window = WindowList[(int)_eType];
			Window.Open(_params);
			windowOpenList.Add(Window);
		}
	}

	public void WindowRefresh()
	{
		for (int i = 0; i < windowOpenList.Count; i++)
		{
			windowOpenList[i].Refresh();
		}
	}

	/// <summary>
	/// Also hides the tab group and back button and turns off the costume book, so each new window
	/// must re-enable those it needs.
	/// </summary>
	public void CloseWindowAll()
	{
		ActiveTabs(false);
		ActiveBackBtn(false);
		CostumeBookActive(false, GDE_Mouse_Type.GDE_Wheel);

		for (int i = 0; i < windowOpenList.Count; i++)
		{
			windowOpenList[i].Close();
		}

		windowOpenList.Clear();
	}

	public EGameScene GetGameScene()
	{
		return CurGameScene;
	}

	public void ChangeScene(EGameScene _eScene)
	{
		// Repeated requests for the current scene do nothing, so no second fade is spawned.
		if (CurGameScene == _eScene)
			return;

		// 현재 Scene 없데이트후 페이트 UI 생성
		CurGameScene			= _eScene;
		// CurGameScene is already updated here, so GetGameScene reports the target scene while the
		// fade plays and the roots are swapped only later in the callback. The fade is parented
		// next to Game_Playground.
		UI_ChangeScene Fade	= NGUITools.AddChild(Game_Playground.transform.parent.gameObject, Game_ChangeScenePrefab.gameObject).GetComponent<UI_ChangeScene>();
		if (null !=	Fade)
		{
			switch (_eScene)
			{
				case EGameScene.Playground: Fade.Init (new EventDelegate.Callback (ChangeSceneToPlayground));	break;
				case EGameScene.Farm:		Fade.Init (new EventDelegate.Callback (ChangeSceneToFarm));			break;
				case EGameScene.Stroll:		Fade.Init (new EventDelegate.Callback (ChangeSceneToStroll));		break;
			}
		}
	}

	/// <summary>
	/// Each ChangeSceneTo* callback calls GCCall, activates exactly one of the three scene roots,
	/// stores that scene's button flag and reapplies it.
	/// </summary>
	private void ChangeSceneToPlayground()
	{
		GameManager.instance.GCCall();
		Game_Playground.SetActive(true);
		Game_Farm.SetActive(false);
		Game_Stroll.SetActive(false);
		Button_flag 					= 2363407;
		ActiveBotButton(Button_flag);
	}

	private void ChangeSceneToFarm()
	{
		GameManager.instance.GCCall();
		Game_Playground.SetActive(false);
		Game_Farm.SetActive(true);
		Game_Stroll.SetActive(false);
		Button_flag 					= 263179;
		ActiveBotButton(Button_flag);
	}

	private void ChangeSceneToStroll()
	{
		GameManager.instance.GCCall();
		Game_Playground.SetActive(false);
		Game_Farm.SetActive(false);
		Game_Stroll.SetActive(true);
		// Stroll stores 0 as its flag.
		Button_flag 					= 0;
		ActiveBotButton(Button_flag);
	}

	public MenuState MenuState					{ get { return EMenuState; } }

	/// <summary>
	/// Opening starts the slide only from CLOSE; while OPENNING or OPEN it just swaps the window
	/// through OpenMenu. Closing slides only from OPEN, so a close during OPENNING starts no tween.
	/// Button_flag is overwritten with _flag in every case.
	/// </summary>
	public void ActiveMenu(bool bActive, WindowType _OpenWin = WindowType.grow, int _flag = 1573744)
	{
        if(bActive)
        {
            if (EMenuState == MenuState.CLOSE)
            {
                EMenuState = MenuState.OPENNING;
                // The finished callback must be set before the tween runs so EMenuState reaches
                // OPEN; ResetToBeginning makes the re-enabled tween replay from the new from
                // position.
                MenuObject.SetOnFinished(FinishedMenuOpenEvent);
                MenuObject.gameObject.SetActive(true);
                MenuObject.from = MenuOffPos;
                MenuObject.to = MenuOnPos;
                MenuObject.ResetToBeginning();
                MenuObject.enabled = true;
                
                // The Playground panel slides the opposite way only in that scene; other scenes
                // leave it alone.
                if(GetGameScene () == EGameScene.Playground)
                {
                    PlaygroundObject.from = PlaygroundOnPos;
                    PlaygroundObject.to = PlaygroundOffPos;
                    PlaygroundObject.ResetToBeginning();
                    PlaygroundObject.enabled = true;
                }
            }
            OpenMenu(_OpenWin);
        }
        else
        {
            if (EMenuState == MenuState.OPEN)
            {
                EMenuState = MenuState.CLOSEING;
                // Windows stay open during the slide out; FinishedMenuCloseEvent closes them once
                // the tween ends.
                MenuObject.SetOnFinished(FinishedMenuCloseEvent);
                MenuObject.from = MenuOnPos;
                MenuObject.to = MenuOffPos;
                MenuObject.ResetToBeginning();
                MenuObject.enabled = true;
                
                if (GetGameScene() == EGameScene.Playground)
                {
                    PlaygroundObject.from = PlaygroundOffPos;
                    PlaygroundObject.to = PlaygroundOnPos;
                    PlaygroundObject.ResetToBeginning();
                    PlaygroundObject.enabled = true;
                }
            }
        }
            Button_flag = _flag;
        ActiveBotButton(Button_flag);        
	}

	void FinishedMenuOpenEvent()
	{
		EMenuState = MenuState.OPEN;
	}

	/// <summary>
	/// Runs when the close tween finishes: closes every window and then deactivates the menu
	/// object, which the next open reactivates.
	/// </summary>
	void FinishedMenuCloseEvent()
	{
		EMenuState = MenuState.CLOSE;
		CloseWindowAll();
		MenuObject.gameObject.SetActive(false);
	}

	#region Window
	public void ActiveTabs(bool bActive)
	{
		if (WindowTabGroup != null)
		{
			WindowTabGroup.SetActive(bActive);
		}
	}

	public void ActiveTabs(string[] _strName, TabNum _iFocusTabIndex)
	{
		if (WindowTabGroup != null)
		{
			WindowTabGroup.SetTabInfo(_strName, _iFocusTabIndex);
		}
	}

	public void ActiveBackBtn(bool bActive)
	{
		if (WindowBackBtn != null)
		{
			WindowBackBtn.SetActive(bActive);
		}
	}

	public void ActiveBackBtn(Action _CallBack)
	{
		if (WindowBackBtn != null)
		{
			WindowBackBtn.SetBackInfo(_CallBack);
		}
	}

	/// <summary>
	/// Sets the header text and moves it right when a back button is shown.
	/// </summary>
	public void ActiveWindowLabel(string _strName, bool _bBackBtnPos = false)
	{
		if (WindowLabel != null)
		{
			WindowLabel.text = _strName;

			if (_bBackBtnPos)
				WindowLabel.transform.localPosition = Label_PosWithBackBtn;
			else
				WindowLabel.transform.localPosition = Label_Pos;
		}
	}
	#endregion

	#region Bottom
	/// <summary>
	/// The option button is always given its own enum value instead of _flag so it stays available
	/// in every scene. Other buttons get their color reset to the deactive or normal color before
	/// SetActive(_flag).
	/// </summary>
	public void ActiveBotButton(int _flag)
	{
		for (int i = 0; i < Button.Length; i++)
		{
			if (Button[i].IsButtonType(BotButton.option))
			{
				Button[i].SetActive((int)BotButton.option);
				continue; // 옵션은 항상 활성화
			}

			Button[i].ChangeBtnColor(Button[i].NeedDeactive() ? DeactiveColor : NormalColor);
			Button[i].SetActive(_flag);
		}
	}

	/// <summary>
	/// menu_up and menu_down are skipped and keep their color; only buttons of ActiveBtn's type get
	/// ActiveColor.
	/// </summary>
	public void ChangeBotButtonColor(BotButton ActiveBtn)
	{
		for (int i = 0; i < Button.Length; i++)
		{
			if (Button[i].IsButtonType(BotButton.menu_up) || Button[i].IsButtonType(BotButton.menu_down))
				continue;

			if (Button[i].IsButtonType(ActiveBtn))
			{
				Button[i].ChangeBtnColor(ActiveColor);
			}
			else
			{
				Button[i].ChangeBtnColor(Button[i].NeedDeactive() ? DeactiveColor : NormalColor);
			}
		}
	}

	/// <summary>
	/// Returns the first matching button's world position, or Vector3.zero when no button has that
	/// type.
	/// </summary>
	public Vector3 GetBotBtnWorldPos(BotButton _Btn)
	{
		for (int i = 0; i < Button.Length; i++)
		{
			if (Button[i].IsButtonType(_Btn))
			{
				return Button[i].transform.position;
			}
		}

		return Vector3.zero;
	}

	public Vector3 GetGachaWorldPos()
	{
		// Requires the grow slot of WindowList to hold a Window_Grow.
		Window_Grow Window = WindowList[(int)WindowType.grow] as Window_Grow;
		return Window.GetGachaWorldPos();
	}
	#endregion

	public void OnClickBotButton(BotButton _btnType)
	{
		// The click sound plays for every button type, including types this switch has no case
		// for.
		MonoSingleton<SoundManager>.instance.PlayFx ( Sound_Fx.button );
		switch (_btnType)
		{
		case (BotButton.camera): Btn_Camera();
			break;
		case (BotButton.shop): Btn_Shop();
			break;
		case (BotButton.farm): Btn_Farm();
			break;


		case (BotButton.menu_up): Btn_Menu_Up();
			break;
		case (BotButton.grow): Btn_Grow();
			break;
		case (BotButton.interior): Btn_Interior();
			break;
		case (BotButton.bowl): Btn_Bowl();
			break;
		case (BotButton.option): Btn_Option();
			break;
		case (BotButton.menu_down): Btn_Menu_Down();
			break;
		case (BotButton.playgrund): Btn_Playground();
			break;
		case (BotButton.arbeit): Btn_Quest();
			break;
		case (BotButton.stock): Btn_Stock();
			break;
		case (BotButton.stock_powerplant): Btn_Stock_PowerStation();
			break;
		case (BotButton.stock_farm): Btn_Stock_Farm();
			break;
		case (BotButton.stock_landmark): Btn_Stock_Landmark();
			break;
		case (BotButton.farm_bg): Btn_Farm_BG();
			break;
		case (BotButton.farm_pot): Btn_Farm_Pot();
			break;
		case (BotButton.gpg): Btn_Google();
			break;
		case (BotButton.poo): Btn_Poo();
			break;
		case (BotButton.lamp): Btn_Lamp();
			break;
		case (BotButton.stroll): Btn_Stroll();
			break;


		}
	}

	IEnumerator TakeScreenShot()
	{
		// Waiting for the end of the frame lets rendering finish before ReadPixels copies the full
		// screen into an RGB24 texture.
		yield return new WaitForEndOfFrame();
		int iWidth				= Screen.width;
		int iHeight				= Screen.height;

		Texture2D tex			= new Texture2D (iWidth, iHeight, TextureFormat.RGB24, false);
		tex.ReadPixels			(new Rect (0, 0, iWidth, iHeight), 0, 0);
		tex.Apply				();

		// The camera popup receives the texture before the PNG is written to disk.
		PopUpMgr.OpenCamera (tex);

		byte[] screenshot			= tex.EncodeToPNG ( );
		string filename				= "ImgShare.png";                                                                                                  

		string path			= Application.persistentDataPath + "/Snapshots/";
		if( System.IO.Directory.Exists (path) == false)
			System.IO.Directory.CreateDirectory (path);

		// The same file name is reused, so each shot replaces the previous ImgShare.png under
		// persistentDataPath/Snapshots.
		if( System.IO.File.Exists(path+filename) == true)
			System.IO.File.Delete(path + filename );

		System.IO.File.WriteAllBytes(path+filename, screenshot);
		Debug.Log( "ScreenShot : " + path + filename);

		screenshot					= null;
	}

	public void Btn_Menu_Up()
	{
        // The level-up tutorial subtitle plays once; saving the event makes NeedEvent false on
        // later presses.
        if(GameData.GetInstance().NeedEvent(EEvent.Tutorial_LevelUp_Wheel))
        {
			MonoSingleton<GameManager>.instance.SubtitleEvent (EventSubtitle.EventOther.LevelUp_Wheel);
            GameData.GetInstance().SaveEventInfo(EEvent.Tutorial_LevelUp_Wheel);
        }

        // Only Playground and Farm open a menu; in Stroll the press only does the tutorial check.
        switch (CurGameScene)
        {
            case EGameScene.Playground:
                ActiveWindowLabel(Localization.Get("Grow"));
                MenuInfomation.SetMenuInfomation(true);
                MonoSingleton<UIManager>.instance.ActiveMenu(true, WindowType.grow, 1575792);
                ChangeBotButtonColor(BotButton.grow);
                break;
            case EGameScene.Farm:
                ActiveWindowLabel(Localization.Get("Pot"));
                MonoSingleton<UIManager>.instance.ActiveMenu(true, WindowType.interior, 197376);
                ChangeBotButtonColor(BotButton.farm_pot);
                break;
        }
	}

	// 메뉴 Off
	public void Btn_Menu_Down()
	{
		// The flags passed match those ChangeSceneToPlayground and ChangeSceneToFarm assign, so
		// closing restores that scene's bottom bar; Stroll has no case.
		switch (CurGameScene)
		{
			case EGameScene.Playground:
				MonoSingleton<UIManager>.instance.ActiveMenu(false, WindowType.grow, 2363407);
				ChangeBotButtonColor(BotButton.menu_down);
				break;
			case EGameScene.Farm:
				MonoSingleton<UIManager>.instance.ActiveMenu(false, WindowType.grow, 263179);
				ChangeBotButtonColor(BotButton.menu_down);
				break;
		}
	}

	/// <summary>
	/// Plays the camera sound, then the screenshot coroutine runs over the following frame.
	/// </summary>
	void Btn_Camera()
	{
		MonoSingleton<SoundManager>.instance.PlayFx ( Sound_Fx.camera );
		StartCoroutine (TakeScreenShot());
	}

	public void Btn_Shop()
	{
		ActiveWindowLabel(Localization.Get("Shop"));
		MenuInfomation.SetMenuInfomation(true);
		MonoSingleton<UIManager>.instance.ActiveMenu(true, WindowType.shop, 768);
        ChangeBotButtonColor(BotButton.shop);
	}

	/// <summary>
	/// Uses OpenMenu instead of ActiveMenu, so the panel does not slide and Button_flag is left
	/// unchanged.
	/// </summary>
	public void Btn_Grow()
	{
		ActiveWindowLabel	(Localization.Get("Grow"));
		MenuInfomation.SetMenuInfomation(true);
		ChangeBotButtonColor(BotButton.grow);
		OpenMenu(WindowType.grow);
	}

	/// <summary>
	/// Uses the back-button label position and passes 1 with the mouse type as window parameters.
	/// </summary>
	public void Btn_Closet(GDE_Mouse_Type _eType)
	{
		ActiveWindowLabel	(Localization.Get("Closet"),true);
		OpenMenu			(WindowType.interior, 1, (int)_eType);
	}

	/// <summary>
	/// Interior, bowl, environment, pot, poo and lamp all open the interior window with 2 and a
	/// second value from 1 to 6.
	/// </summary>
	void Btn_Interior()
	{
		ActiveWindowLabel	(Localization.Get("Interior"));
		ChangeBotButtonColor(BotButton.interior);

        OpenMenu(WindowType.interior, 2, 1);
	}

	void Btn_Bowl()
	{
		ActiveWindowLabel	(Localization.Get("Bowl"));
		ChangeBotButtonColor(BotButton.bowl);

		OpenMenu			(WindowType.interior, 2, 2);
	}

	void Btn_Option()
	{
		PopUpMgr.OpenOption();
	}

	public void Btn_Farm()
	{
		// NeedEvent returning true means the event is still pending, so the press only shows the
		// condition tooltip.
		if ( GameData.GetInstance().NeedEvent(EEvent.can_Farmming) )
		{
			ShowTooltip (Localization.Get("Condition_SunflowerFarm"));
			return;
		}

		// 다른씬으로 이동
		ChangeScene(EGameScene.Farm);
	}

	public void Btn_Playground()
	{
		ChangeScene(EGameScene.Playground);
	}

	public void Btn_Stroll()
	{
		ChangeScene(EGameScene.Stroll);
	}

	public void Btn_Quest()
	{
		if (GameData.GetInstance().NeedEvent(EEvent.can_Arbeit))
		{
			ShowTooltip (Localization.Get("Condition_Arbeit"));
			return;
		}

		ActiveWindowLabel	(Localization.Get("Arbeit"));
		MenuInfomation.SetMenuInfomation(true);
		ChangeBotButtonColor(BotButton.arbeit);
		OpenMenu			(WindowType.arbeit);
	}

	public void Btn_Stock()
	{
		// Blocked only when both the power station and farm events are pending; either one
		// purchased lets the menu open.
		if (GameData.GetInstance().NeedEvent(EEvent.buy_PowerStation) &&
			GameData.GetInstance().NeedEvent(EEvent.buy_Farm))
		{
			ShowTooltip (Localization.Get("Condition_Stock"));
			return;
		}

		ActiveWindowLabel	(Localization.Get("Power_Station"));
		MenuInfomation.SetMenuInfomation(true);

		// With the power station bought the powerplant window opens; otherwise the label is
		// overwritten with Land and the stock window opens.
		if (!GameData.GetInstance().NeedEvent(EEvent.buy_PowerStation))
		{
			MonoSingleton<UIManager>.instance.ActiveMenu(true, WindowType.powerplant, 58112);
			ChangeBotButtonColor(BotButton.stock_powerplant);
		}
		else
		{
			ActiveWindowLabel	(Localization.Get("Land"));
			MonoSingleton<UIManager>.instance.ActiveMenu(true, WindowType.stock, 58112);
			ChangeBotButtonColor(BotButton.stock_farm);
		}
    }

	/// <summary>
	/// Powerplant, farm and landmark each gate on their own purchase event before opening; farm and
	/// landmark pass 1 and 2 to the stock window.
	/// </summary>
	public void Btn_Stock_PowerStation()
	{
		if (GameData.GetInstance().NeedEvent(EEvent.buy_PowerStation))
		{
			ShowTooltip (Localization.Get("Condition_Factory"));
			return;
		}
		ActiveWindowLabel	(Localization.Get("Power_Station"));
		MenuInfomation.SetMenuInfomation(true);
		ChangeBotButtonColor(BotButton.stock_powerplant);
		OpenMenu			(WindowType.powerplant);
	}

	public void Btn_Stock_Farm()
	{
		if (GameData.GetInstance().NeedEvent(EEvent.buy_Farm))
		{
			ShowTooltip (Localization.Get("Condition_Land"));
			return;
		}
		ActiveWindowLabel	(Localization.Get("Land"));
		MenuInfomation.SetMenuInfomation(true);
		ChangeBotButtonColor(BotButton.stock_farm);
		OpenMenu			(WindowType.stock, 1);
	}

	public void Btn_Stock_Landmark()
	{
		if (GameData.GetInstance().NeedEvent(EEvent.buy_Landmark))
		{
			ShowTooltip (Localization.Get("Condition_Landmark"));
			return;
		}
		ActiveWindowLabel	(Localization.Get("Landmark"));
		MenuInfomation.SetMenuInfomation(true);
		ChangeBotButtonColor(BotButton.stock_landmark);
		OpenMenu			(WindowType.stock, 2);
	}

	public void Btn_Farm_BG()
	{
		ActiveWindowLabel	(Localization.Get("Environment"));
		ChangeBotButtonColor(BotButton.farm_bg);
		OpenMenu			(WindowType.interior, 2, 3);
	}

	public void Btn_Farm_Pot()
	{
		ActiveWindowLabel	(Localization.Get("Pot"));
		ChangeBotButtonColor(BotButton.farm_pot);
		OpenMenu			(WindowType.interior, 2, 4);
	}

	public void Btn_Google()
	{
		Application.OpenURL("http://app-download.example/game");
	}

	public void Btn_Poo()
	{
		ActiveWindowLabel	(Localization.Get("Poo"));
		ChangeBotButtonColor(BotButton.poo);
		OpenMenu			(WindowType.interior, 2, 5);
	}

	public void Btn_Lamp()
	{
		ActiveWindowLabel	(Localization.Get("Lamp"));
		ChangeBotButtonColor(BotButton.lamp);
		OpenMenu			(WindowType.interior, 2, 6);
    }

	/// <summary>
	/// MakePixelPerfect resizes the widget to the new texture's size.
	/// </summary>
	public void TryChangeWheelCostume(int _costume)
	{
		if (Wheel != null)
		{
            Wheel.mainTexture = GameData.GetInstance().GetWheelTexture(_costume);
			Wheel.MakePixelPerfect();
		}
	}

	public void TryChangeBGCostume(int _costume)
	{
		if (null != BackgroundParent)
		{
			BackgroundParent.ChangeBG(_costume);
		}
	}

	/// <summary>
	/// Unlike the other Try* methods, a missing BowlManager is logged as an error.
	/// </summary>
	public void TryChangeBowlCostume(int _iCostume)
	{
		if(null != BowlManager)
		{
			BowlManager.ChangeBowl(_iCostume);
		}
        else
        {
            Debug.LogError("ERROR BowlManager is NULL");
        }
	}

	public void TryChangePooCostume(int _costume)
	{
		if(null != PooManager)
		{
			PooManager.ChangeCostume(_costume);
		}
	}

	public void TryCleanUpPooOnWheel()
	{
		if (null != PooManager)
		{
			PooManager.CleanUpWheelPoo();
		}
	}

	public void TryCreateRandomPoos(int _iCount)
	{
		if (null != PooManager)
		{
			PooManager.CreateRandomPoos(_iCount);
		}
	}

	/// <summary>
	/// Reports 0 when there is no PooManager.
	/// </summary>
	public int GetRemainPooCount()
	{
		if (null != PooManager)
		{
			return PooManager.GetPoosCount();
		}
		return 0;
	}

	public Vector2 GetPooGoalPos()
	{
		if (null != PooManager)
		{
			return PooManager.GetGoalPos();
		}

		return Vector2.zero;
	}

	public void TryChangeLampCostume(int _costume)
	{
		if (null != LampManager)
		{
			LampManager.ChangeLamp(_costume);
		}
	}

	public void TryLampLuman(float fWheelSpeed)
	{
		if (null != LampManager)
		{
			// Brightness scales linearly with wheel speed, e.g. speed 50 gives 50 * 0.03 = 1.5.
			float fLuman		= fWheelSpeed * 0.03f;
			LampManager.SetLampLumen(fLuman);
		}
	}

	public void TryCreateStringEffect(string _strContents, Vector3 _vWorldPos,float _fMove_Y = 100.0f)
	{
		// String effects appear only in the Playground scene; calls from other scenes are dropped.
		if (GetGameScene () != EGameScene.Playground)
			return;
		
		if (null != EffectManager)
		{
			EffectManager.CreateStringEffect(_strContents, _vWorldPos, _fMove_Y);
		}
	}

	public void TryCreateLoveEffect(GameObject _goTarget)
	{
		if (null != EffectManager)
		{
			EffectManager.CreateLoveEffect(_goTarget);
		}
	}

	public void TryCreatCatBothering()
	{
		if (null != CatMgr)
		{
			CatMgr.CreateCat();
		}
	}

	public bool IsCatBothring()
	{
		if (null != CatMgr)
		{
			return CatMgr.IsBothring();
		}
		return false;
	}

	public void TryCreateSpiderBothering()
	{
		if (null != SpiderMgr)
		{
			SpiderMgr.CreateSpider();
		}
	}

	public void TrySpiderCocoon()
	{
		if (null != SpiderMgr)
		{
			SpiderMgr.Hunting();
		}
	}

	public bool IsSpiderBothring()
	{
		if (null != SpiderMgr)
		{
			return SpiderMgr.IsBothring();
		}
		return false;
	}

	public void TryCreateLuckBag(Vector3 vWouldPos)
	{
		if (null != SpiderMgr)
		{
			SpiderMgr.CreateLuckBag(vWouldPos);
		}
	}
	
	public void TryOpenPopUp(PopUpBtnType _ePopUpType, string _strTitle, string _strContents, Action _EventOk = null, CurrencyDataType _eType = CurrencyDataType.None, int _iCount = 0, int _iUnit = 0)
	{
		if (null != PopUpMgr)
		{
			PopUpMgr.OpenPopUp(_ePopUpType, _strTitle, _strContents, _EventOk, _eType, _iCount, _iUnit);
		}
	}

    public void TryPermissionPopUp( string _strTitle, string _strContents, string _strYes, string _strNo, Action _EventOk )
    {
        if (null != PopUpMgr)
        {
            PopUpMgr.OpenPermissionPopUp(_strTitle, _strContents, _strYes, _strNo, _EventOk);
        }
    }

	public void TryOpenRoulettePopUp(EBuffType _eType)
	{
		if (null != PopUpMgr)
		{
			PopUpMgr.OpenRoulette(_eType);
		}
	}

	public void TryOpenLuckBagPopUp()
	{
		if (null != PopUpMgr)
		{
			PopUpMgr.OpenLuckyBag();
		}
	}

	public void TryFeverTime()
	{
		if (null != Cycle)
		{
			Cycle.StartFeverTime();
		}
	}

	public void UpdateCycle()
	{
		if (null != Cycle)
		{
			Cycle.Update_Cycle();
		}
	}


	public void SetMenuInfo(GDE_Mouse_Type _eType)
	{
		MouseInfo Info = MonoSingleton<MouseManager>.instance.GetMouseInfo(_eType);
		if (Info != null)
		{
			// The buff value is scaled by 0.1 and truncated, e.g. 125 gives 12.5 and shows 12. The
			// wheel uses its own format string, every other mouse type the shared one.
			float fPow = Info.iBuffVal * 0.1f;
			MenuInfomation.SetMenuInfomation(false, string.Format(Info.type == GDE_Mouse_Type.GDE_Wheel ? Localization.Get("Wheel_Effect") : Localization.Get("Mouse_Effect"), (int)fPow));
		}
	}

	public void SetMenuInfo(GDE_Interior_Type _eType)
	{
		// Each interior type reads its own buff with the same 0.1 scale and truncation; types
		// without a case leave the text unchanged.
		switch (_eType)
		{
			case GDE_Interior_Type.GDE_Interior_BG:
				{
					float fPow = MonoSingleton<MouseManager>.instance.BG_Buff * 0.1f;
					MenuInfomation.SetMenuInfomation(false, string.Format(Localization.Get("House_Effect"), (int)fPow));
				}
				break;
			case GDE_Interior_Type.GDE_Interior_Bowl:
				{
					float fPow = MonoSingleton<MouseManager>.instance.Bowl_Buff * 0.1f;
					MenuInfomation.SetMenuInfomation(false, string.Format(Localization.Get("Bowl_Effect"), (int)fPow));
				}
				break;
			case GDE_Interior_Type.GDE_Interior_Farm_BG:
				{
					float fPow = MonoSingleton<FarmManager>.instance.CurrentPot_BG_Buff() * 0.1f;
					MenuInfomation.SetMenuInfomation(false, string.Format(Localization.Get("Environment_Effect"), (int)fPow));
				}
				break;
			case GDE_Interior_Type.GDE_Interior_Farm_Pot:
				{
					float fPow = MonoSingleton<FarmManager>.instance.CurrentPot_Pot_Buff() * 0.1f;
					MenuInfomation.SetMenuInfomation(false, string.Format(Localization.Get("Pot_Effect"), (int)fPow));
				}
				break;
			case GDE_Interior_Type.GDE_Interior_Poo:
				{
					float fPow = MonoSingleton<MouseManager>.instance.Poo_Buff * 0.1f;
					MenuInfomation.SetMenuInfomation(false, string.Format(Localization.Get("Poo_Effect"), (int)fPow));
				}
				break;
			case GDE_Interior_Type.GDE_Interior_Lamp:
				{
					float fPow = MonoSingleton<MouseManager>.instance.Lamp_Buff * 0.1f;
					MenuInfomation.SetMenuInfomation(false, string.Format(Localization.Get("Lamp_Effect"), (int)fPow));
				}
				break;
		}
	}

	public void ShowTooltip( string _strMsg )
	{
		if (null != BotTooltip)
		{
			BotTooltip.StartToolTip(_strMsg);
		}
	}

	public void CostumeBookActive(bool _bActive, GDE_Mouse_Type _eType = GDE_Mouse_Type.GDE_Wheel)
	{
		if (null != CostumeBookManager)
		{
			// Only an active request for a non-wheel type initializes the book; anything else,
			// including true with the wheel type, hides it.
			if (_bActive && _eType != GDE_Mouse_Type.GDE_Wheel)
			{
				CostumeBookManager.Init(_eType);
			}
			else
			{
				CostumeBookManager.gameObject.SetActive(false);
			}
		}
	}

	public void CheckShareRewardEffect()
	{
		// Shows the share-reward effect exactly when the daily share reward can be collected;
		// UI_Init runs this check once at start.
		ShareRewardEffect.SetActive(LocalDataManager.instance.CanGetShareDailyReward());
	}
}
