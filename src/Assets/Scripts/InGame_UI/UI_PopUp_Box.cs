/*
 * A confirm box whose Yes button can carry a price. InitDetail reads a currency type, an amount
 * and, for Electricity, a unit from its int parameters, and shows the currency icon and amount on
 * the Yes button. OnEvent_Yes checks and deducts that price before running the stored callbacks,
 * and both buttons close the box with End.
 */
using UnityEngine;

public class UI_PopUp_Box : PopUp
{
    [SerializeField] private UISprite imgCurrency;

    private int                         curCount = 0;
    private int                         curUnit = 0;
    private CurrencyDataType            curType = CurrencyDataType.SunSeed;
    private BigData                     tempBigData = new BigData();

    public void BtnString(string _yes, string _no)
    {
        btnYes.SetString(_yes);
        btnNo.SetString(_no);
    }

    /// <summary>
    /// Only the visible buttons are moved and relabelled. In the two-button case the Yes button
    /// keeps its prefab position and No moves 150 to the left.
    /// </summary>
    protected override void InitBtnPos(PopUpBtnType _eType)
    {
        switch (_eType)
        {
            case PopUpBtnType.OneBtn:
                btnNo.transform.localPosition = Vector3.zero;
                btnNo.SetLocalizeString("Check"); break;
            case PopUpBtnType.TwoBtn:
                btnNo.transform.localPosition = new Vector3(-150f, 0f, 0f);
                btnNo.SetLocalizeString("Cancel"); break;
            case PopUpBtnType.OneYesBtn:
                btnYes.transform.localPosition = Vector3.zero;
                btnYes.SetLocalizeString("Check"); break;
        }
    }

    /// <summary>
    /// m_type is set before base.InitDetail runs. Parameters are read by position: 0 is the
    /// currency type, 1 the count and 2 the unit for Electricity only, so Electricity needs three
    /// values and other currencies need two.
    /// </summary>
    protected override void InitDetail(params int[] _params)
    {
        m_type = PopUpType.Box;
        base.InitDetail();

        curType = (CurrencyDataType)_params[0];
        if (CurrencyDataType.Electricity == curType)
        {
            btnYes.SetStringLocalPos(new Vector3(20f, 0f, 0f));
            imgCurrency.gameObject.SetActive(true);
            string sprite = GameDefine.GetCurrencyImg(curType);
            if (null != imgCurrency)
            {
                imgCurrency.spriteName = sprite;
                imgCurrency.MakePixelPerfect();
            }
            
            // The price is built as a BigData from count and unit and kept in tempBigData for the
            // check in OnEvent_Yes.
            curCount = _params[1];
            curUnit = _params[2];
            tempBigData.Clear();
            tempBigData.Add(curCount, curUnit);
            btnYes.SetString(tempBigData.GetValString());
        }
        else if (CurrencyDataType.None != curType)
        {
            btnYes.SetStringLocalPos(new Vector3(20f, 0f, 0f));
            imgCurrency.gameObject.SetActive(true);
            string sprite = GameDefine.GetCurrencyImg(curType);
            if (null != imgCurrency)
            {
                imgCurrency.spriteName = sprite;
                imgCurrency.MakePixelPerfect();
                imgCurrency.transform.localScale = new Vector2(2f, 2f);
            }

            // Only the count is used here; a count of 3 shows as x3.
            curCount = _params[1];
            btnYes.SetString(string.Format("x{0}", curCount));
        }
        else
        {
            // With no currency, the Yes button is a plain centred confirm.
            btnYes.SetStringLocalPos(Vector3.zero);
            btnYes.SetLocalizeString("Check");
            imgCurrency.gameObject.SetActive(false);
        }

    }

    protected override void OnEvent_Yes()
    {
        // 전기의 경우 거대 수로 가격이 형성되므로 따로 처리해준다.
        if (CurrencyDataType.Electricity == curType)
        {
            // Any result other than Low counts as enough, so an exact match is accepted and paid.
            if (GameData.GetInstance().CompareWithCurrentMoney(tempBigData.GetData()) != ECompareType.Low)
            {
                GameData.GetInstance().MoneyPay(tempBigData.GetData());
                base.OnEvent_Yes();
            }
            else
            {
                // A shortage opens a separate one-button notice, and no callbacks run.
                UIManager.instance.TryOpenPopUp(PopUpBtnType.OneBtn,
                    Localization.Get("NotEnoughCurrency"), Localization.Get("NotEnoughCurrency_Explain_2"));
            }
        }
        else if (CurrencyDataType.None != curType)
        {
            if (GameData.GetInstance().CompareWithCurrencyData(curType, (ulong)curCount) != ECompareType.Low)
            {
                GameData.GetInstance().SubData(curType, curCount);
                base.OnEvent_Yes();
            }
            else
            {
                // This shortage notice has two buttons, and its Yes action is UIManager's
                // Btn_Shop.
                UIManager.instance.TryOpenPopUp(PopUpBtnType.TwoBtn, 
                    Localization.Get("NotEnoughCurrency"), Localization.Get("NotEnoughCurrency_Explain"), UIManager.instance.Btn_Shop);
            }
        }
        else
            base.OnEvent_Yes();
        // End runs on every path, so the box closes whether or not the price was paid.
        End();
    }

    public override void OnEvent_No()
    {
        base.OnEvent_No();
        End();
    }
}
