/*
 * Drives one upgrade button of a grow cell. Init works out how many levels a click buys: one, up
 * to ten, or a count that starts at up to a hundred and can grow to 1000 or 10000. It then fills
 * the price, currency icon and power-gain labels. SetEnable shows Img_Disable when the caller
 * disables the button or money is short, and on the largest button it first steps the level count
 * down. OnPress and Update handle the single-level button: a short release calls
 * growCell.OnUpGradeClick(iLvUp), while a hold or rapid presses call growCell.CheckShowBtns.
 * SetGrowCell must run before presses arrive.
 */
using UnityEngine;

public class GrowCell_UpBtn : MonoBehaviour
{
    /// <summary>
    /// Up buys one level and Up10 buys up to ten. Up100 starts at up to a hundred, but Init may
    /// raise it to 1000 or 10000 and SetEnable may lower it again.
    /// </summary>
    public enum UpgradeBtnType
    {
        Up      = 0,
        Up10    = 1,
        Up100   = 2
    }

    [SerializeField]
    UISprite Img_UpGold;
    [SerializeField]
    UILabel txt_UpGold;

    [SerializeField]
    UILabel txt_LvUp;

    [SerializeField]
    UILabel txt_AddPower;

    [SerializeField]
    UISprite Img_Disable;

    GrowCell growCell;

    /// <summary>
    /// Set by Init only when levels remain, and read by SetEnable and Update to pick their branch.
    /// </summary>
    UpgradeBtnType btnType;

    /// <summary>
    /// PowerData holds the power gain shown, and PriceData holds the total price of iLvUp levels.
    /// SetEnable reads PriceData again for the Up100 button. tempData is scratch space for the 1000
    /// and 10000 price probes.
    /// </summary>
    BigData PowerData   = new BigData();
    BigData PriceData   = new BigData();
    BigData tempData    = new BigData();

    //Check Button Event
    bool press          = false;
    float pressTime     = 0.0f;
    int pressCount      = 0;
    float pressCountTime= 0.0f;

    /// <summary>
    /// Number of levels a click buys. Init sets it, SetEnable may lower it, and OnPress passes it
    /// to growCell.OnUpGradeClick.
    /// </summary>
    int iLvUp = 0;

    //Init Data
    public void SetGrowCell(GrowCell _obj) { growCell = _obj; }

    public void Init_Shop()
    {
        UISprite sprite = this.gameObject.GetComponent<UISprite>();
        if (null != sprite)
        {
            sprite.spriteName = "Button2";
        }
        txt_LvUp.text = Localization.Get("Move_Shop");

        Img_UpGold.gameObject.SetActive(false);
        txt_UpGold.gameObject.SetActive(false);
        txt_AddPower.gameObject.SetActive(false);
    }

    /// <summary>
    /// The null checks let this run even when some labels are not assigned.
    /// </summary>
    public void Init_MAX()
    {
        UISprite sprite = this.gameObject.GetComponent<UISprite>();
        if (null != sprite)
        {
            sprite.spriteName = "Button2";
        }
        if (null != txt_LvUp)
        {
            txt_LvUp.text = "MAX";
        }
        if (null != Img_UpGold)
        {
            Img_UpGold.gameObject.SetActive(false);
        }
        if(null != txt_UpGold)
        {
            txt_UpGold.gameObject.SetActive(false);
        }
        if (null != txt_AddPower)
        {
            txt_AddPower.gameObject.SetActive(false);
        }        
    }

    public bool Init(MouseInfo _MouseInfo, UpgradeBtnType _UpType)
    {
        // Levels left before the cap, and wheel mice use their own cap. Example: cap 100 and iLv
        // 95 give NeedLevel 5.
        int NeedLevel = _MouseInfo.type == GDE_Mouse_Type.GDE_Wheel ? GameData.GetInstance().constant_MAX_WheelLevel - _MouseInfo.iLv : GameData.GetInstance().constant_MAX_Level - _MouseInfo.iLv;

        // A mouse at or past the cap shows MAX and counts as a successful Init.
        if (NeedLevel <= 0)
        {
            Init_MAX();
            return true;
        }

        btnType = _UpType;
        switch (_UpType)
        {
            case UpgradeBtnType.Up:
                {
                    iLvUp = 1;

                    //최초 구매 시
                    if (_MouseInfo.iLv == 0 && !(MonoSingleton<MouseManager>.instance.ThreeFriends) && GameDefine.IsSpecialMouse(_MouseInfo.type))
                    {
                        PriceData.Clear();
                        Img_UpGold.spriteName   = GameDefine.GetCurrencyImg(GDE_Currency_Type.GDE_Currency_SunSeed);
                        txt_UpGold.text         = GameDefine.GetSpecialMousePrice(_MouseInfo.type).ToString();
                    }
                    else
                    {
                        PriceData.Clear();
                        PriceData.Add(_MouseInfo.cCurrency.GetData());
                        
                        Img_UpGold.spriteName   = GameDefine.GetCurrencyImg(GDE_Currency_Type.GDE_Currency_Electricity);
                        txt_UpGold.text         = PriceData.GetValString();
                    }

                    PowerData.Clear();
                    PowerData.Add(MonoSingleton<MouseManager>.instance.Calculation_Power(_MouseInfo, iLvUp).GetData());
                    txt_AddPower.text = string.Format("+{0}", PowerData.GetValString());
                } break;

            case UpgradeBtnType.Up10:
                {
                    //업그레이드 레벨 체크
                    iLvUp = NeedLevel < 10 ? NeedLevel : 10;
                    txt_LvUp.text = string.Format("Lv {0}UP", iLvUp);

                    PowerData.Clear();
                    PowerData.Add(MonoSingleton<MouseManager>.instance.Calculation_Power(_MouseInfo, iLvUp).GetData());

                    txt_AddPower.text   = string.Format("+{0}", PowerData.GetValString());

                    PriceData.Clear();
                    PriceData.Add(MonoSingleton<MouseManager>.instance.Calculation_AllPrice(_MouseInfo, iLvUp).GetData());

                    txt_UpGold.text     = PriceData.GetValString();

                    // A negative last element in the price data makes Init return false, after the
                    // labels are already set.
                    if (PriceData.GetData()[PriceData.GetData().Count - 1] < 0)
                        return false;
                } break;

            case UpgradeBtnType.Up100:
                {
                    iLvUp = NeedLevel < 100 ? NeedLevel : 100;

                    PriceData.Clear();
                    PriceData.Add(MonoSingleton<MouseManager>.instance.Calculation_AllPrice(_MouseInfo, iLvUp).GetData());


                    // Probes the price of 1000 levels. If its last element is positive and money
                    // is not Low against it, the code probes 10000 the same way. Example:
                    // NeedLevel 3000, where 1000 levels are affordable but 10000 are not, gives
                    // iLvUp 1000. If even 1000 levels are unaffordable, the count stays at up to
                    // 100.
                    tempData.Clear();
                    tempData.Add(MonoSingleton<MouseManager>.instance.Calculation_AllPrice(_MouseInfo, 1000).GetData());
                    if (0 < tempData.GetData()[tempData.GetData().Count - 1] &&
                        GameData.GetInstance().CompareWithCurrentMoney(tempData.GetData()) != ECompareType.Low)
                    {
                        tempData.Clear();
                        tempData.Add(MonoSingleton<MouseManager>.instance.Calculation_AllPrice(_MouseInfo, 10000).GetData());

                        if (0 < tempData.GetData()[tempData.GetData().Count - 1] &&
                            GameData.GetInstance().CompareWithCurrentMoney(tempData.GetData()) != ECompareType.Low)
                        {
                            iLvUp = NeedLevel < 10000 ? NeedLevel : 10000;
                        }
                        else
                        {
                            iLvUp = NeedLevel < 1000 ? NeedLevel : 1000;
                        }

                        // Recomputed for the final count, so the label and SetEnable's later
                        // checks use the same total.
                        PriceData.Clear();
                        PriceData.Add(MonoSingleton<MouseManager>.instance.Calculation_AllPrice(_MouseInfo, iLvUp).GetData());
                    }

                    txt_LvUp.text = string.Format("Lv {0}UP", iLvUp);

                    txt_UpGold.text = PriceData.GetValString();

                    PowerData.Clear();
                    PowerData.Add(MonoSingleton<MouseManager>.instance.Calculation_Power(_MouseInfo, iLvUp).GetData());

                    txt_AddPower.text   = string.Format("+{0}", PowerData.GetValString());

                    if (PriceData.GetData()[PriceData.GetData().Count - 1] < 0)
                        return false;
                } break;
        }
        return true;
    }

    //Enable Button
    public void SetEnable(MouseInfo mouseinfo, bool _bEnable)
    {
        switch (btnType)
        {
            case UpgradeBtnType.Up:
                {
                    // The SunSeed first purchase is not compared against money here, so only
                    // _bEnable decides.
                    if (mouseinfo.iLv == 0 && !(MonoSingleton<MouseManager>.instance.ThreeFriends) && GameDefine.IsSpecialMouse(mouseinfo.type))
                    {
                        Img_Disable.gameObject.SetActive(!_bEnable);
                    }
                    else
                    {
                        Img_Disable.gameObject.SetActive(!_bEnable || GameData.GetInstance().CompareWithCurrentMoney(mouseinfo.cCurrency.GetData()) == ECompareType.Low);
                    }
                } break;

            case UpgradeBtnType.Up10:
                {
                    // The price is recomputed on each call rather than read from PriceData.
                    Img_Disable.gameObject.SetActive(!_bEnable || GameData.GetInstance().CompareWithCurrentMoney(MonoSingleton<MouseManager>.instance.Calculation_AllPrice(mouseinfo, iLvUp).GetData()) == ECompareType.Low);
                } break;

            case UpgradeBtnType.Up100:
                {
                    // Steps down one tier per call when the current price is unaffordable: above
                    // 1000 levels drops to 1000, and 101 to 1000 levels drops to 100. Example:
                    // 10000 unaffordable becomes 1000 on this call. Reaching 100 needs a later
                    // call, and the check at the end still tests the new price.
                    if (1000 < iLvUp)  //천 레벨 이상 구매
                    {
                        if (GameData.GetInstance().CompareWithCurrentMoney(PriceData.GetData()) == ECompareType.Low)
                        {
                            iLvUp = 1000;
                            txt_LvUp.text = string.Format("Lv {0}UP", iLvUp);

                            PowerData.Clear();
                            PowerData.Add(MonoSingleton<MouseManager>.instance.Calculation_Power(mouseinfo, iLvUp).GetData());

                            txt_AddPower.text   = string.Format("+{0}", PowerData.GetValString());

                            PriceData.Clear();
                            PriceData.Add(MonoSingleton<MouseManager>.instance.Calculation_AllPrice(mouseinfo, iLvUp).GetData());

                            txt_UpGold.text     = PriceData.GetValString();
                        }
                    }
                    else if (100 < iLvUp) //백 레벨 이상 구매
                    {
                        if (GameData.GetInstance().CompareWithCurrentMoney(PriceData.GetData()) == ECompareType.Low)
                        {
                            iLvUp = 100;
                            txt_LvUp.text = string.Format("Lv {0}UP", iLvUp);

                            PowerData.Clear();
                            PowerData.Add(MonoSingleton<MouseManager>.instance.Calculation_Power(mouseinfo, iLvUp).GetData());

                            txt_AddPower.text   = string.Format("+{0}", PowerData.GetValString());

                            PriceData.Clear();
                            PriceData.Add(MonoSingleton<MouseManager>.instance.Calculation_AllPrice(mouseinfo, iLvUp).GetData());

                            txt_UpGold.text     = PriceData.GetValString();
                        }
                    }
                    
                    Img_Disable.gameObject.SetActive(!_bEnable || GameData.GetInstance().CompareWithCurrentMoney(PriceData.GetData()) == ECompareType.Low);

                } break;
        }
    }

    void Update()
    {
        // Only the single-level button reacts to holds and repeated presses.
        if (btnType != UpgradeBtnType.Up)
            return;

        //Press event
        if (0 != pressCount)
        {
            pressCountTime += Time.deltaTime;
            if (1.0f < pressCountTime)
            {
                pressCount = 0;
                pressCountTime = 0.0f;
            }
            else if (3 < pressCount)
            {
                growCell.CheckShowBtns();
            }
        }

        // A hold longer than one second calls CheckShowBtns every frame until release.
        if (press)
        {
            pressTime += Time.deltaTime;
            if (1.0f < pressTime)
            {
                growCell.CheckShowBtns();
            }
        }
    }

    // Up Event
    void OnPress(bool _bPressed)
    {
        if (_bPressed)
        {   //Press Down
            // While the SunSeed price shows, press-down is ignored, so no hold timing or press
            // counting starts.
            if (Img_UpGold.spriteName.Equals(GameDefine.GetCurrencyImg(GDE_Currency_Type.GDE_Currency_SunSeed)))
            {
                return;
            }
            press = true;
            pressTime = 0f;
            pressCount += 1;
        }
        else
        {   //Press Up
            press = false;
            // A hold already triggered CheckShowBtns, so releasing it does not upgrade.
            if (1.0f < pressTime)       //Long press
                return;

            //Short press
            if (!Img_Disable.gameObject.activeSelf)
                growCell.OnUpGradeClick(iLvUp);
        }
    }
}
