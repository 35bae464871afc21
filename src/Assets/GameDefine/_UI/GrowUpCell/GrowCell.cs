/*
 * Drives one upgrade row for a mouse type. Init caches its MouseInfo, links the three upgrade
 * buttons back to this cell, sets the lock text and calls Refresh. A coroutine re-applies the lock
 * and button enable state every 0.5 seconds while the object is enabled. CheckShowBtns reveals the
 * ×10 and ×100 buttons, and Update hides them after 2 seconds. A click or a successful upgrade
 * resets that timer. In shop mode Init_Shop leaves mouseInfo null, so upgrade clicks open the shop
 * and the other handlers return early.
 */
using UnityEngine;
using System.Collections;
using UpgradeBtnType = GrowCell_UpBtn.UpgradeBtnType;

public class GrowCell : MonoBehaviour
{
	[SerializeField]
	private GrowCell_Info GrowInfo;

	[SerializeField]
	private GrowCell_UpBtn GrowUpBtn;

	[SerializeField]
	private GrowCell_CostumBtn GrowCostumBtn;


	[SerializeField]
	private GrowCell_UpBtn GrowUp10Btn;
	[SerializeField]
	private GrowCell_UpBtn GrowUp100Btn;

	/// <summary>
	/// showBtns and showBtnsTime hold the visibility window for the bulk upgrade buttons, counted
	/// by Update.
	/// </summary>
	private bool	showBtns;
	private float	showBtnsTime;

	private MouseInfo mouseInfo;

	private static WaitForSeconds WaitCheckTime = new WaitForSeconds(0.5f);

	[SerializeField]
	private UISprite[] BackGround;

	[SerializeField]
	private UISprite Lock;
	[SerializeField]
	private UILabel LockLabel;

    public MouseInfo MouseInfo
    {
        get
        {
            return mouseInfo;
        }
    }
	
	private void Start()
	{
        if (MonoSingleton<UIManager>.instance.NeedCellScale)
            this.gameObject.transform.localScale = MonoSingleton<UIManager>.instance.CellScale;
	}

	public void Init(GDE_Mouse_Type _eType)
	{

        mouseInfo = MonoSingleton<MouseManager>.instance.GetMouseInfo(_eType);

		GrowUpBtn.SetGrowCell(this);
		GrowUp10Btn.SetGrowCell(this);
		GrowUp100Btn.SetGrowCell(this);

		if (_eType == GDE_Mouse_Type.GDE_Mouse_Tui)
		{
			// The Tui mouse shows the tutorial level constant as its unlock condition; every other
			// type shows the level needed to meet a new character.
			LockLabel.text = string.Format(Localization.Get("Condition_Cell"), Localization.Get(GameDefine.GetBeforeMouseName(_eType)), GameData.GetInstance().constant_StartTutorial_TuiLevelUp);
		}
		else
		{
			LockLabel.text = string.Format(Localization.Get("Condition_Cell"), Localization.Get(GameDefine.GetBeforeMouseName(_eType)), GameData.GetInstance().constant_EnableLvForMeetNewChar);
		}
     

		Refresh();
	}

    public void Init_Shop()
    {
        GrowInfo.Init_Shop();

        GrowCostumBtn.gameObject.SetActive(false);
        Lock.gameObject.SetActive(false);

        GrowUpBtn.SetGrowCell(this);
        GrowUpBtn.Init_Shop();
    }

	private void OnEnable()
	{
		StartCoroutine(LockAndMoneyCheck());
	}

	private void OnDisable()
	{
		StopAllCoroutines();
	}

	IEnumerator LockAndMoneyCheck()
	{
		while (true)
		{
			SetLockAndGrowUpBtn_Enable();
			yield return WaitCheckTime;
		}
	}


	private void Update()
	{
		if (showBtns)
		{
			showBtnsTime += Time.deltaTime;

			if (2f < showBtnsTime)
			{
				GrowUp10Btn.gameObject.SetActive(false);
				GrowUp100Btn.gameObject.SetActive(false);
				showBtns = false;
				showBtnsTime = 0f;
			}
		}
	}

	public void CheckShowBtns()
	{
		if (mouseInfo == null)
			return;
		// A further call while the buttons are visible only extends the 2-second window.
		if (showBtns)
		{
			showBtnsTime = 0f;
			return;
		}

		if (MonoSingleton<MouseManager>.instance.IsMouseLock(mouseInfo.type))
		{
			return;
		}

		// The Wheel is capped by its own maximum level; every other type uses the shared maximum.
		if (mouseInfo.type == GDE_Mouse_Type.GDE_Wheel)
		{
			if (0 >= GameData.GetInstance().constant_MAX_WheelLevel - mouseInfo.iLv)
			{
				return;
			}
		}
		else if (0 >= GameData.GetInstance().constant_MAX_Level - mouseInfo.iLv)
		{
			return;
		}

        // 돈 있는지 여부
		if (GameData.GetInstance().CompareWithCurrentMoney(mouseInfo.cCurrency.GetData()) != ECompareType.Low)
		{

			// The ×100 button is offered only when the ×10 button's Init accepts; if the ×10 is
			// rejected, both stay hidden.
			if (GrowUp10Btn.Init(mouseInfo, UpgradeBtnType.Up10))
			{
				GrowUp10Btn.gameObject.SetActive(true);

				if (GrowUp100Btn.Init(mouseInfo, UpgradeBtnType.Up100))
				{
					GrowUp100Btn.gameObject.SetActive(true);
				}
				else
					GrowUp100Btn.gameObject.SetActive(false);
			}
			else
			{
				GrowUp10Btn.gameObject.SetActive(false);
				GrowUp100Btn.gameObject.SetActive(false);
			}

			showBtns = true;
			showBtnsTime = 0f;
		}
	}


	public void Refresh()
	{
		if (mouseInfo != null)
		{
			GrowInfo.Init(mouseInfo);
			GrowUpBtn.Init(mouseInfo, UpgradeBtnType.Up);

			// Tui is enabled by its lock state; every other type is enabled once its level is
			// above 0.
			if (mouseInfo.type == GDE_Mouse_Type.GDE_Mouse_Tui)
			{
                SetEnable(!MonoSingleton<MouseManager>.instance.IsMouseLock(mouseInfo.type));
			}
			else
			{
				SetEnable(mouseInfo.iLv != 0);
			}

			SetLockAndGrowUpBtn_Enable();
			
			if (showBtns)
			{
				GrowUp10Btn.Init(mouseInfo, UpgradeBtnType.Up10);
				GrowUp100Btn.Init(mouseInfo, UpgradeBtnType.Up100);
			}
		}
	}

	public void SetEnable(bool _bEnable)
	{
		GrowCostumBtn.SetEnable(_bEnable);
		GrowInfo.SetEnable(_bEnable);

		for (int i = 0; i < BackGround.Length; ++i)
		{
			BackGround[i].color = (_bEnable) ? Color.white : Color.gray;
		}
	}

	private void SetLockAndGrowUpBtn_Enable()
	{
		if (mouseInfo != null)
		{
            bool bLock = MonoSingleton<MouseManager>.instance.IsMouseLock(mouseInfo.type);
			Lock.gameObject.SetActive(bLock);


            bool bEnable = !bLock;
			GrowUpBtn.SetEnable(mouseInfo, bEnable);


			if (showBtns)
			{
				GrowUp10Btn.SetEnable(mouseInfo, bEnable);
				GrowUp100Btn.SetEnable(mouseInfo, bEnable);
			}
		}
	}

	public void OnUpGradeClick(int _iUpgradeLv)
	{

		if (mouseInfo == null)
		{
			MonoSingleton<UIManager>.instance.Btn_Shop();
			return;
		}
		if (MonoSingleton<MouseManager>.instance.IsMouseLock(mouseInfo.type))
		{
			return;
		}

        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

		// The UI refreshes only when the manager reports that the upgrade succeeded.
		if (MonoSingleton<MouseManager>.instance.OnProcessUpGrade(mouseInfo.type, _iUpgradeLv))
		{
			showBtnsTime = 0f;
			Refresh();
		}
	}

	public void OnClosetCleck()
	{
        if (mouseInfo == null)
			return;

		if (0 < mouseInfo.iLv)
        {
            MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
			MonoSingleton<UIManager>.instance.Btn_Closet(mouseInfo.type);
        }
			
	}

	public void OnImgCleck()
	{
		if ((mouseInfo == null) || (mouseInfo.type == GDE_Mouse_Type.GDE_Wheel))
			return;
        
        if(0 < mouseInfo.iLv)
        {
            MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
            // The popup calls Request_Replay on confirm.
            MonoSingleton<UIManager>.instance.TryOpenPopUp(PopUpBtnType.TwoBtn, Localization.Get("Story_Replay"), Localization.Get("Story_Replay_Explain"), Request_Replay, CurrencyDataType.None, 0, 0);
        }
        
	}

	public void Request_Replay()
	{

		if ((mouseInfo == null) || (mouseInfo.type == GDE_Mouse_Type.GDE_Wheel))
			return;

		// Tui replays the opening event; every other non-Wheel type replays its own subtitle
		// event.
		if (mouseInfo.type == GDE_Mouse_Type.GDE_Mouse_Tui)
		{
			MonoSingleton<GameManager>.instance.OpeningEvent(null);
		}
		else
		{
			MonoSingleton<GameManager>.instance.SubtitleEvent(mouseInfo.type, null);
		}
	}
}
