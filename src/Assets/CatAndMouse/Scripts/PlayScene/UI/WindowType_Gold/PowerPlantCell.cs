/*
 * Shows one power plant in a list. Init stores the data row, shows its name, icon and buff, and
 * looks up the wheel mouse. Refresh then chooses the locked, buyable or purchased look. The plant
 * stays locked until the wheel mouse reaches constant_StartPowerPlantLv times the plant ID. While
 * the cell is enabled, a coroutine calls CheckBtnMoney every second to tint the buy button by
 * affordability. OnClickEvent pays, records the purchase, opens the completion popup and refreshes
 * the cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PowerPlantCell : MonoBehaviour
{
    [SerializeField]
    UISprite img_Goods;
    [SerializeField]
    UILabel txt_Name;
    [SerializeField]
    UILabel txt_Power;
    [SerializeField]
    UILabel txt_Explain;

    [SerializeField]
    UILabel txt_BtnMoney;
    [SerializeField]
    UISprite img_BtnMoney;
    [SerializeField]
    UILabel txt_Btn;
    [SerializeField]
    UISprite img_Btn;

    [SerializeField]
    UISprite[] LockBackGround;
    [SerializeField]
    UISprite Lock;
    [SerializeField]
    UILabel txt_Lock;

    GDS_ClientDefine.GDS_PowerStation dbData;

    MouseInfo wheelInfo;

    /// <summary>
    /// True only for an unlocked, unbought plant. It gates both the affordability tint and clicks.
    /// </summary>
    bool NeedBtnMoneyCheck = false;

    /// <summary>
    /// Static, so one instance is reused by every cell's money loop.
    /// </summary>
    static WaitForSeconds WaitCheckTime_Btn = new WaitForSeconds(1.0f);

    BigData buyData = new BigData();

    /// <summary>
    /// Reused for the button text position, where only y is changed.
    /// </summary>
    Vector3 BtnTextPos = Vector3.zero;

    void Start()
    {
        if (MonoSingleton<UIManager>.instance.NeedCellScale)
        {
            gameObject.transform.localScale = MonoSingleton<UIManager>.instance.CellScale;
        }
    }

    void OnEnable()
    {
        // Starts on every enable and is stopped by StopAllCoroutines on disable, so each cell runs
        // at most one loop.
        StartCoroutine(MoneyCheck());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator MoneyCheck()
    {
        while (true)
        {
            CheckBtnMoney();
            yield return WaitCheckTime_Btn;
        }
    }

    public void Init(GDS_ClientDefine.GDS_PowerStation _data)
    {
        dbData = _data;

        NeedBtnMoneyCheck = false;

        txt_Name.text = Localization.Get(dbData.Name);
            
        img_Goods.spriteName = dbData.Name;
        // Buff is scaled by 0.1 and truncated. Example: Buff 155 shows "+15%".
        txt_Power.text = string.Format("+{0}%", (int)(dbData.Buff * 0.1f));

        wheelInfo = MonoSingleton<MouseManager>.instance.GetMouseInfo(GDE_Mouse_Type.GDE_Wheel);

        Refresh();
    }
    
    private void Refresh()
    {
        // Example: constant 50 and ID 3 keep the plant locked until the wheel reaches level 150.
        // While locked, the price shows on a grey button, and NeedBtnMoneyCheck stays false, so
        // clicks are ignored.
        if(wheelInfo.iLv < GameData.GetInstance().constant_StartPowerPlantLv * dbData.ID)
        {
            EnableBuy();
            img_Btn.color = Color.gray;
            
            SetLock(true);
            txt_Lock.text = string.Format(Localization.Get("Condition_Cell"), Localization.Get(GameDefine.GetMouseName(GDE_Mouse_Type.GDE_Wheel, wheelInfo.iCostum)), GameData.GetInstance().constant_StartPowerPlantLv * dbData.ID);
        }
        else
        {
            txt_Explain.text = Localization.Get(string.Format("{0}_Explain", dbData.Name));

            SetLock(false);
            CheckBought();
        }
    }

    private void SetLock(bool _bLock)
    {
        for (int i = 0; i < LockBackGround.Length; ++i)
        {
            LockBackGround[i].color = _bLock ? Color.gray : Color.white;   
        }
        Lock.gameObject.SetActive(_bLock);

        txt_Name.color = _bLock ? Color.gray : Color.white;
        txt_Power.color = _bLock ? Color.gray : Color.white;
    }

    private void CheckBought()
    {
        if (null != MonoSingleton<MouseManager>.instance.FindPowerPlantBoughtData(dbData.ID))
        {
            img_Btn.color = Color.white;
            img_Btn.spriteName = "Button2";

            BtnTextPos.y = 0.0f;
            txt_Btn.transform.localPosition = BtnTextPos;
            txt_Btn.text = Localization.Get("Purchased");

            img_BtnMoney.gameObject.SetActive(false);
            txt_BtnMoney.gameObject.SetActive(false);

            NeedBtnMoneyCheck = false;
        }
        else
        {   // 미구매
            EnableBuy();
            NeedBtnMoneyCheck = true;

            // Applies the tint at once instead of waiting up to a second for the coroutine.
            CheckBtnMoney();
        }
    }

    private void EnableBuy()
    {
        // 가격표 갱신
        buyData.Clear();
        buyData.Add(dbData.Cost, dbData.Cost_Unit);

        img_Btn.spriteName = "Icon_LevelUP01";

        // The text sits at -10 while a price shows and moves back to 0 once the plant is
        // purchased.
        BtnTextPos.y = -10.0f;
        txt_Btn.transform.localPosition = BtnTextPos;
        txt_Btn.text = Localization.Get("Buy");

        txt_BtnMoney.text = buyData.GetValString();

        img_BtnMoney.gameObject.SetActive(true);
        txt_BtnMoney.gameObject.SetActive(true);
    }

    private void CheckBtnMoney()
    {
        if (NeedBtnMoneyCheck)
        {
            img_Btn.color = GameData.GetInstance().CompareWithCurrentMoney(buyData.GetData()) != ECompareType.Low ? Color.white : Color.gray;
        }
    }

    public void OnClickEvent()
    {
        if (false == NeedBtnMoneyCheck)
        {
            return;
        }

        if (null != MonoSingleton<MouseManager>.instance.FindPowerPlantBoughtData(dbData.ID))
        {
            return;
        }

        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);


        // When money is Low, the click sound plays but nothing is bought.
        if (GameData.GetInstance().CompareWithCurrentMoney(buyData.GetData()) != ECompareType.Low)
        {
            GameData.GetInstance().MoneyPay(buyData.GetData());
			MonoSingleton<MouseManager>.instance.BuyPowerPlant(dbData.ID);
            MonoSingleton<UIManager>.instance.PopUpMgr.OpenBuyComplete(Localization.Get(dbData.Name), Localization.Get(string.Format("{0}_Explain", dbData.Name)), dbData.Name);

            Refresh();
        }
    }    
}
