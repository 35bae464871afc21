/*
 * One row of the stock list. It shows a stock's localized name and price, and its button buys the
 * stock when it is affordable or sells it back when it is already owned. Ownership is read from
 * MouseManager on every Refresh, so the button label follows that state after each click.
 */
using UnityEngine;

public class StockCell : MonoBehaviour
{
    [SerializeField]
    UILabel txt_Name;
    [SerializeField]
    UILabel txt_BtnMoney;
    [SerializeField]
    UILabel txt_Btn;

    GDS_ClientDefine.GDS_Stock dbData;

    bool Bought = false;

    BigData buyData = new BigData();

    void Start()
    {
        if (MonoSingleton<UIManager>.instance.NeedCellScale)
        {
            gameObject.transform.localScale = MonoSingleton<UIManager>.instance.CellScale;
        }
    }

    public void Init(GDS_ClientDefine.GDS_Stock _data)
    {
        dbData = _data;

        txt_Name.text = Localization.Get(dbData.StockName);

        // Clearing first keeps a reused cell from adding a new stock's price onto the old one.
        buyData.Clear();
        buyData.Add(dbData.Cost, dbData.Cost_Unit);
        txt_BtnMoney.text = buyData.GetValString();

        Refresh();
    }

    private void Refresh()
    {
        Bought = null != MonoSingleton<MouseManager>.instance.FindStockBoughtData(dbData.ID);

        txt_Btn.text = Bought ? Localization.Get("Sale") : Localization.Get("Buy");
    }

    public void OnClickEvent()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

        if (Bought)
        {
            // Selling returns the same amount the stock cost.
            MonoSingleton<MouseManager>.instance.ChangeStockBoughtData(dbData.ID, false);
            GameData.GetInstance().MoneySellStock(buyData.GetData());
        }
        else if (GameData.GetInstance().CompareWithCurrentMoney(buyData.GetData()) != ECompareType.Low)
        {
            // This branch runs for any comparison result except Low. Money is paid before the
            // stock is marked bought.
            GameData.GetInstance().MoneyPay(buyData.GetData());
            MonoSingleton<MouseManager>.instance.ChangeStockBoughtData(dbData.ID, true);
        }

        Refresh();
    }
}
