/*
 * A popup for a one-time bundle, shop entry 1. Refresh shows either a purchased label or the store
 * price with a buy label. The button starts a store purchase. On success the callback grants the
 * listed mouse and interior costumes and 500 SunSeed, turns off banner ads, sets ThreeFriends and
 * saves the purchase data. It then closes the popup and opens the purchase-complete popup. Closing
 * after a purchase in this open also makes the mice jump.
 */
using UnityEngine;    
    
public class UI_PopUp_SetItem : PopUp
{
    [SerializeField]
    UISprite img_Btn = null;
    [SerializeField]
    UILabel txt_Money = null;
    [SerializeField]
    UILabel txt_Btn = null;
    
    GDS_ClientDefine.GDS_ShopEtc db_data = null;

    bool isBought = false;
    /// <summary>
    /// True only after a successful purchase during this open, so the close that follows triggers
    /// the mouse jump.
    /// </summary>
    bool BuyNow = false;

    protected override void InitDetail(params int[] _params)
    {
        m_type = PopUpType.SetItem;

        base.InitDetail();

        Refresh();
    }

    void Refresh()
    {
        // If shop entry 1 is missing, nothing is changed and db_data stays null.
        if(GameData.GetInstance().DB_ShopEtcMgr.DataList.TryGetValue(1, out db_data))
        {
            isBought = MonoSingleton<MouseManager>.instance.HasShopEtcPurchaseData(1, true);
            if(isBought)
            {
                txt_Money.gameObject.SetActive(false);

                img_Btn.spriteName = "Button1";

                txt_Btn.text = Localization.Get("Purchased");
                // Centered when no price shows. Otherwise it moves down 10 to sit below the price.
                txt_Btn.transform.localPosition = Vector3.zero;
            }
            else
            {
                txt_Money.gameObject.SetActive(true);

                img_Btn.spriteName = "Icon_LevelUP02";
                
                string strPrice = MonoSingleton<GameManager>.instance.GetProductPriceString(GameDefine.GetPurchaserID(1));
                // When the store returns no price string, falls back to the table cost with the
                // won sign and thousands separators, e.g. 3300 shows as ￦3,300.
                txt_Money.text = string.IsNullOrEmpty(strPrice) ? string.Format("￦{0:n0}", db_data.Cost) : strPrice;

                txt_Btn.text = Localization.Get("Buy");
                txt_Btn.transform.localPosition = new Vector3(0, -10, 0);
            }            
        }
    }

    protected override void OnEvent_Yes()
    {
        base.OnEvent_Yes();
        End();
    }

    public override void OnEvent_No()
    {
        base.OnEvent_No();

        if (BuyNow)
        {
            MonoSingleton<MouseManager>.instance.TryMouseJump(EBuffType.None);
        }

        End();
    }

    public void OnBtnEvent()
    {
        // Taps do nothing once the bundle is owned.
        if (isBought)
            return;

        string productID = GameDefine.GetPurchaserID(1);

        MonoSingleton<GameManager>.instance.BuyProduct(productID, OnCallBack_IAP_Process);
    }

    void OnCallBack_IAP_Process(EPurchaserResult _result)
    {
        // Any result other than Purchased, including failure or cancel, grants nothing.
        if(EPurchaserResult.Purchased != _result)
        {
            return;
        }

        BuyNow = true;

        //3마리
        MonoSingleton<MouseManager>.instance.AddMouseCostumePurchaseData_ForSetItem(GDE_Mouse_Type.GDE_Wheel);
        MonoSingleton<MouseManager>.instance.AddMouseCostumePurchaseData_ForSetItem(GDE_Mouse_Type.GDE_Mouse_Tui);
        MonoSingleton<MouseManager>.instance.AddMouseCostumePurchaseData_ForSetItem(GDE_Mouse_Type.GDE_Mouse_Rui);

        MonoSingleton<MouseManager>.instance.AddMouseCostumePurchaseData_ForSetItem(GDE_Mouse_Type.GDE_Mouse_Squirrel);
        MonoSingleton<MouseManager>.instance.AddMouseCostumePurchaseData_ForSetItem(GDE_Mouse_Type.GDE_Mouse_GoldenHamster);
        MonoSingleton<MouseManager>.instance.AddMouseCostumePurchaseData_ForSetItem(GDE_Mouse_Type.GDE_Mouse_GuineaPig);
        MonoSingleton<MouseManager>.instance.AddMouseCostumePurchaseData_ForSetItem(GDE_Mouse_Type.GDE_Mouse_Mice);

        MonoSingleton<MouseManager>.instance.AddMouseCostumePurchaseData_ForSetItem(GDE_Mouse_Type.GDE_Mouse_DwarfHamster);
        MonoSingleton<MouseManager>.instance.AddMouseCostumePurchaseData_ForSetItem(GDE_Mouse_Type.GDE_Mouse_Roboroboski);
        MonoSingleton<MouseManager>.instance.AddMouseCostumePurchaseData_ForSetItem(GDE_Mouse_Type.GDE_Mouse_Hedgehog);
        MonoSingleton<MouseManager>.instance.AddMouseCostumePurchaseData_ForSetItem(GDE_Mouse_Type.GDE_Mouse_Gerbil);
        MonoSingleton<MouseManager>.instance.AddMouseCostumePurchaseData_ForSetItem(GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel);
        MonoSingleton<MouseManager>.instance.AddMouseCostumePurchaseData_ForSetItem(GDE_Mouse_Type.GDE_Mouse_Rabbit);

        //밥그릇 배경
        MonoSingleton<MouseManager>.instance.AddInteriorCostumePurchaseData_ForSetItem(GDE_Interior_Type.GDE_Interior_BG);
        MonoSingleton<MouseManager>.instance.AddInteriorCostumePurchaseData_ForSetItem(GDE_Interior_Type.GDE_Interior_Bowl);

        GameData.GetInstance().AddData(CurrencyDataType.SunSeed, 500);

        //광고 제거
        MonoSingleton<GameManager>.instance.NoBanner = true;
        // Refreshes the banner right after NoBanner is set, so the ad hides without waiting.
        MonoSingleton<UIManager>.instance.MenuInfomation.CheckBannerAD();

        //패드에 3마리 배치
        MonoSingleton<MouseManager>.instance.ThreeFriends = true;

        //세이브
        MonoSingleton<MouseManager>.instance.SaveMouseCostumePurchaseData();
        MonoSingleton<MouseManager>.instance.SaveInteriorCostumePurchaseData();
		// Records the entry's ID as bought, so Refresh and OnBtnEvent treat the bundle as owned
		// from now on.
		MonoSingleton<MouseManager>.instance.AddShopEtcPurchaseData(db_data.ID);
        MonoSingleton<MouseManager>.instance.SaveShopEtcPurchaseData();

        MonoSingleton<UIManager>.instance.WindowRefresh();

        // Closing through OnEvent_No sees BuyNow and triggers the mouse jump. The complete popup
        // opens afterwards.
        OnEvent_No();

        // The name, and the name with _Explain added, are used as localization keys for the title
        // and text.
        MonoSingleton<UIManager>.instance.PopUpMgr.OpenBuyComplete(Localization.Get(db_data.Name), Localization.Get(string.Format("{0}_Explain", db_data.Name)), db_data.Name);
    }
}
