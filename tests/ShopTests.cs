/*
 * Drives the closet, interior, costume gacha, costume book and shop screens by clicking scene
 * paths, then reads seeds, owned items, sprite and atlas names, buffs and income back from the
 * game to check each purchase. Most tests enter through Enter, which can add seeds, then open a
 * grow cell's closet with Closet. Closet relies on MenuUp having opened the grow window first,
 * because the costume button only exists there. Cell builds paths to the numbered ShopCell clones,
 * and Buy clicks a cell's main button. Dispose clears the static BillingService.TestPays flag,
 * which one test turns on, so its value does not carry into the next test.
 */
using UnityEngine;
using Xunit;

// Closet, interior, costume gacha, costume book and shop, played through the host's scene and commands.
public class ShopTests : GameTest
{
    /// <summary>
    /// Both the closet and the interior lists fill this one window, so Cell paths work for either
    /// list; clones are told apart by a "#n" index.
    /// </summary>
    const string WINDOW = "UIRoot/Menu/Window_Interior/";
    /// <summary>
    /// Costume book entries, and the farm and landmark stocks, stand on this ground node below the
    /// closet.
    /// </summary>
    const string BOOK = "UIRoot/CostumeBook/Ground/";
    /// <summary>
    /// The atlas name of Tui's animated object on the playground shows which costume it wears, for
    /// example Tui_0 before any purchase and Tui_1 after.
    /// </summary>
    const string TUI = "UIRoot/Game_Playground/Mouse_Root/Tui(Clone)/AnimObj";

    /// <summary>
    /// TestPays is static, so it is reset before base disposal; otherwise a paid set item in one
    /// test would let later tests buy for real.
    /// </summary>
    public override void Dispose()
    {
        BillingService.TestPays = false;
        base.Dispose();
    }

    // the set item dresses mice not met yet: the game logs each of them
    protected override string Logged()
    {
        // Every occurrence of that one message is removed and any other logged text is left, so
        // only that expected line is ignored.
        return m_Log.ToString().Replace("Error: ERROR MouseObj is not exist", "");
    }

    // into the game with the first day's 15 seeds, plus _iSeeds
    void Enter(int _iSeeds)
    {
        // Seeds are added after Enter, on top of the first day's 15: Enter(100) gives 115, so the
        // 100-seed costume leaves exactly 15.
        Enter();
        Play.Data.AddData(CurrencyDataType.SunSeed, _iSeeds);
    }

    static void MenuUp()
    {
        Play.Assert(Game.Click("UIRoot/BotButtons/menu_up"));
        // The menu is still opening right after the click and is open one second later, so nothing
        // inside it is clicked before this wait.
        Game.Wait(1f);
        Play.Talk();
    }

    // the closet of the _iMouse-th grow cell (0 the wheel, 1 Tui)
    static void Closet(int _iMouse)
    {
        MenuUp();
        // The grow window must already be open, which MenuUp ensures; GrowCostumBtn then replaces
        // it with that mouse's closet.
        Play.Assert(Game.Click("UIRoot/Menu/Window_Grow/GrowCell(Clone)#" + _iMouse + "/GrowCostumBtn"));
    }

    static string Cell(int _iCell, string _strPart = "")
    {
        // Cell(2, "txt_Use") gives WINDOW + "ShopCell(Clone)#2/txt_Use"; an empty part gives the
        // cell itself.
        return WINDOW + "ShopCell(Clone)#" + _iCell + (0 < _strPart.Length ? "/" + _strPart : "");
    }

    static void Buy(int _iCell)
    {
        // img_Use is the one action button of a cell: buy, use, or draw for the gacha cell 0 of
        // Tui's closet.
        Play.Assert(Game.Click(Cell(_iCell, "img_Use")));
    }

    static int Seeds()
    {
        // Reads the seed count from the top bar, so the checks cover what is shown on screen and
        // not only the stored value.
        return int.Parse(Play.Text("UIRoot/Top/SunSeed/Value"));
    }

    static string Atlas(string _strPath)
    {
        // The atlas, not the sprite, changes with the costume, so atlas names are compared.
        return Game.Find(_strPath).GetComponent<UISprite>().atlas.name;
    }

    static void Electricity(int _iValue, int _iUnit)
    {
        // Gives the player electricity through MoneySellStock, using the amount Play.Big builds;
        // the tests call Electricity(20, 1) before buying with electricity.
        Play.Data.MoneySellStock(Play.Big(_iValue, _iUnit).GetData());
    }

    [Fact]
    public void ClosetListsCostumesTheGachaAndTheBook()
    {
        // Tui's closet has five cells: the gacha at 0, the worn costume at 1, a 100-seed costume
        // at 2, and the set item at 4.
        Enter(0);
        Closet(1);

        // The label counts owned costumes against the closet's four; it reads 2/4 once one costume
        // is bought.
        Assert.Equal("Closet (1/4)", Play.Text("UIRoot/Menu/Label"));
        Assert.Equal(5, Game.Find("UIRoot/Menu/Window_Interior").GetComponentsInChildren<ShopCell>().Length);
        Assert.Equal(Localization.Get("Gacha_Drawing"), Play.Text(Cell(0, "txt_Use")));
        Assert.Equal(Localization.Get("BeInUse"), Play.Text(Cell(1, "txt_Use")));
        Assert.Equal("100", Play.Text(Cell(2, "txt_Buy")));
        Assert.Equal(Localization.Get("Buy"), Play.Text(Cell(2, "txt_Use")));
        Assert.Equal(Localization.Get("SetItem"), Play.Text(Cell(4, "txt_Buy")));
        Assert.True(Play.Active(BOOK + "Mouse_CostumeBook(Clone)"));
        Assert.Equal("Tui_0", Atlas(BOOK + "Mouse_CostumeBook(Clone)/AnimObj"));

        // Back returns to the grow window and hides the costume book that Tui's closet opened.
        Play.Assert(Game.Click("UIRoot/Menu/Back"));
        Assert.Equal(Localization.Get("Grow"), Play.Text("UIRoot/Menu/Label"));
        Assert.True(Play.Active("UIRoot/Menu/Window_Grow"));
        Assert.False(Play.Active("UIRoot/CostumeBook"));

        // the wheel's closet has no gacha and no book
        Play.Assert(Game.Click("UIRoot/Menu/Window_Grow/GrowCell(Clone)#0/GrowCostumBtn"));
        // Without a gacha cell, the wheel's worn costume is cell 0.
        Assert.Equal("Closet (1/4)", Play.Text("UIRoot/Menu/Label"));
        Assert.Equal(Localization.Get("BeInUse"), Play.Text(Cell(0, "txt_Use")));
        Assert.False(Play.Active("UIRoot/CostumeBook"));
    }

    [Fact]
    public void BoughtCostumeDressesTheMouseAndRaisesItsPower()
    {
        // 100 added to the day's 15 leaves 15 after the 100-seed costume. Power and income per
        // second are taken before buying for the ratio checks.
        Enter(100);
        Closet(1);
        MouseInfo tui = Play.Mice.GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_Tui);
        double dPower = Play.Value(tui.cPower);
        double dSec = Play.Value(Play.Data.Electricity_Per_Sec);

        Buy(2);
        Assert.Equal(15, Seeds());
        Assert.True(Play.Mice.HasMouseCostume(GDE_Mouse_Type.GDE_Mouse_Tui, 1));
        // Buying only opens the costume popup, whose no button reads Use; Tui keeps Tui_0 until
        // that button is clicked.
        Assert.Equal(Localization.Get("Use"), Play.Text("UIRoot/PopUp/Costume(Clone)/btnNo/txtString"));
        Assert.Equal("Tui_0", Atlas(TUI));
        Play.Assert(Game.Click("UIRoot/PopUp/Costume(Clone)/btnNo"));
        Assert.Null(Game.Find("UIRoot/PopUp/Costume(Clone)"));
        Assert.Equal("Tui_1", Atlas(TUI));
        Assert.Equal(Localization.Get("BeInUse"), Play.Text(Cell(2, "txt_Use")));
        Assert.Equal(Localization.Get("Use"), Play.Text(Cell(1, "txt_Use")));
        Assert.Equal("Closet (2/4)", Play.Text("UIRoot/Menu/Label"));
        Assert.Equal(string.Format(Localization.Get("Mouse_Effect"), 10), Play.Text("UIRoot/Top/OtherInfo"));

        // Buff 100 is +10 %: the mouse's power, and the income per second with it
        Assert.Equal(100, tui.iBuffVal);
        // Both values are compared to 6 decimals. If power is 10, it becomes 11, and income per
        // second rises by the same 1, because Tui's power feeds that income.
        Assert.Equal(dPower * 1.1, Play.Value(tui.cPower), 6);
        Assert.Equal(dSec + dPower * 0.1, Play.Value(Play.Data.Electricity_Per_Sec), 6);

        // back to the old costume: the buff stays, it came with buying
        Buy(1);
        Assert.Equal("Tui_0", Atlas(TUI));
        Assert.Equal(dPower * 1.1, Play.Value(tui.cPower), 6);
    }

    [Fact]
    public void WheelCostumeForElectricityRaisesPerTap()
    {
        // The wheel costume costs electricity, not seeds, so seeds stay at 0 and Electricity pays
        // for it.
        Enter(0);
        Closet(0);
        Electricity(20, 1);
        double dTap = Play.Value(Play.Data.Electricity_Per_Tap);
        double dPower = Play.Value(Play.Mice.GetMouseInfo(GDE_Mouse_Type.GDE_Wheel).cPower);
        // The price of the wheel costume is taken to be 10000.
        double dMoney = Play.Money - 10000;

        Buy(1);
        // The upper bound lets two seconds of passive income arrive in the frames the purchase
        // takes.
        Assert.InRange(Play.Money, dMoney, dMoney + 2 * Play.Value(Play.Data.Electricity_Per_Sec));
        Assert.True(Play.Active("UIRoot/PopUp/BuyComplete(Clone)"));
        Assert.EndsWith("Wheel_1", Game.Find("UIRoot/Game_Playground/Cycle/Wheel").GetComponent<UITexture>().mainTexture.name);
        Assert.Equal(Localization.Get("BeInUse"), Play.Text(Cell(1, "txt_Use")));
        // The wheel costume adds 10 % of the wheel's power to each tap, as Tui's adds 10 % to
        // income per second.
        Assert.Equal(dTap + dPower * 0.1, Play.Value(Play.Data.Electricity_Per_Tap), 6);
    }

    [Fact]
    public void RefusalsNotEnoughAndAlreadyOwned()
    {
        Enter(0);
        Closet(1);

        // seeds: a two-button box whose yes goes to the shop
        Buy(2);
        // Only 15 seeds against a 100-seed price: nothing is granted, no costume popup opens, and
        // no seed is spent.
        Assert.False(Play.Mice.HasMouseCostume(GDE_Mouse_Type.GDE_Mouse_Tui, 1));
        Assert.Null(Game.Find("UIRoot/PopUp/Costume(Clone)"));
        Assert.Equal(15, Seeds());
        Assert.Equal(Localization.Get("NotEnoughCurrency_Explain"), Play.Text("UIRoot/PopUp/Box(Clone)/txtContents"));
        Play.Assert(Game.Click("UIRoot/PopUp/Box(Clone)/btnYes"));
        Assert.True(Play.Active("UIRoot/Menu/Window_Shop"));
        Assert.Equal(Localization.Get("Shop"), Play.Text("UIRoot/Menu/Label"));

        // electricity: a one-button box, nothing paid
        Play.Assert(Game.Click("UIRoot/BotButtons/menu_down"));
        Game.Wait(1f);
        Closet(0);
        double dMoney = Play.Money;
        Buy(1);
        Assert.False(Play.Mice.HasMouseCostume(GDE_Mouse_Type.GDE_Wheel, 1));
        Assert.Equal(Localization.Get("NotEnoughCurrency_Explain_2"), Play.Text("UIRoot/PopUp/Box(Clone)/txtContents"));
        Assert.False(Play.Active("UIRoot/PopUp/Box(Clone)/btnYes"));
        // Money can only have grown, from passive income, because the refused purchase took
        // nothing.
        Assert.True(dMoney <= Play.Money);
        Play.Assert(Game.Click("UIRoot/PopUp/Box(Clone)/btnNo"));
        Assert.Null(Game.Find("UIRoot/PopUp/Box(Clone)"));

        // owned: the button uses it, nothing is paid twice
        Play.Data.AddData(CurrencyDataType.SunSeed, 300);
        // Seeds now 315; Back reaches the grow window, then Tui's closet reopens.
        Play.Assert(Game.Click("UIRoot/Menu/Back"));
        Play.Assert(Game.Click("UIRoot/Menu/Window_Grow/GrowCell(Clone)#1/GrowCostumBtn"));
        Buy(2);
        Play.Assert(Game.Click("UIRoot/PopUp/Costume(Clone)/btnNo"));
        Buy(1);
        // Buying costume 2 costs 100 (315 − 100 = 215), cell 1 switches back to the old costume,
        // and cell 2 then only puts the owned costume on again.
        Buy(2);
        Assert.Equal(215, Seeds());
        Assert.Equal(2, Play.Mice.HasMouseCostumeCount(GDE_Mouse_Type.GDE_Mouse_Tui));
        Assert.Null(Game.Find("UIRoot/PopUp/Costume(Clone)"));
        Assert.Equal("Tui_1", Atlas(TUI));
    }

    [Fact]
    public void InteriorBuysAndUsesBackgroundBowlPooAndLamp()
    {
        // 300 plus the day's 15 gives 315 seeds; the electricity covers any item not paid in
        // seeds.
        Enter(300);
        Electricity(20, 1);
        MenuUp();

        Play.Assert(Game.Click("UIRoot/BotButtons/interior"));
        Assert.Equal(Localization.Get("Interior"), Play.Text("UIRoot/Menu/Label"));
        Assert.True(Play.Active("UIRoot/Game_Playground/Background/BG_0(Clone)"));
        Buy(1);
        // The interior purchase shows BuyComplete, which must be closed before the background
        // check.
        Play.Assert(Game.Click("UIRoot/PopUp/BuyComplete(Clone)/btnNo"));
        Assert.True(Play.Active("UIRoot/Game_Playground/Background/BG_1(Clone)"));
        Assert.Equal(Localization.Get("BeInUse"), Play.Text(Cell(1, "txt_Use")));
        Assert.Equal(string.Format(Localization.Get("House_Effect"), 5), Play.Text("UIRoot/Top/OtherInfo"));
        // The background's 5 % shows as the ratio on the income per second.
        Assert.EndsWith("(105%)", Play.Text("UIRoot/Top/Info/PerSec"));

        // Each bottom button switches the interior list to its category, whose cell 1 is bought
        // right away.
        Play.Assert(Game.Click("UIRoot/BotButtons/bowl"));
        Buy(1);
        Assert.EndsWith("bowl_1_F", Game.Find("UIRoot/Game_Playground/Bowls/Food/Front").GetComponent<UITexture>().mainTexture.name);
        Assert.Equal(string.Format(Localization.Get("Bowl_Effect"), 10), Play.Text("UIRoot/Top/OtherInfo"));

        Play.Assert(Game.Click("UIRoot/BotButtons/poo"));
        Buy(1);
        Assert.Equal("Icon_Poo_1", Game.Find("UIRoot/Top/Poo/Icon").GetComponent<UISprite>().spriteName);
        Assert.Equal(string.Format(Localization.Get("Poo_Effect"), 5), Play.Text("UIRoot/Top/OtherInfo"));

        Play.Assert(Game.Click("UIRoot/BotButtons/lamp"));
        Buy(1);
        Assert.True(Play.Active("UIRoot/Game_Playground/Lamp/Lamp_1(Clone)"));
        Assert.EndsWith("(105%)", Play.Text("UIRoot/Top/Info/PerTap"));
        // 315 seeds minus 230 spent leaves 85; only three seed amounts are taken for the four
        // purchases.
        Assert.Equal(300 + 15 - 100 - 80 - 50, Seeds());
        // Buff values count tenths of a percent: 50 is the 5 % background effect and 100 the 10 %
        // bowl effect.
        Assert.Equal(50, Play.Mice.BG_Buff);
        Assert.Equal(100, Play.Mice.Bowl_Buff);
    }

    [Fact]
    public void BackgroundPreviewIsPutBackOnceOnClose()
    {
        Enter(0);
        MenuUp();
        Play.Assert(Game.Click("UIRoot/BotButtons/interior"));

        // A preview shows the background without buying it.
        Play.Assert(Game.Click(Cell(2, "btn_Preview")));
        Assert.True(Play.Active("UIRoot/Game_Playground/Background/BG_2(Clone)"));
        Assert.False(Play.Mice.HasInteriorCostume(GDE_Interior_Type.GDE_Interior_BG, 2));
        Play.Assert(Game.Click("UIRoot/BotButtons/bowl"));
        // Switching to the bowl tab puts back the worn background within 0.1 s, and the saved
        // choice never moved from 0.
        Game.Wait(0.1f);
        Assert.True(Play.Active("UIRoot/Game_Playground/Background/BG_0(Clone)"));
        Assert.Equal(0, Play.Mice.GetInteriorInfo(GDE_Interior_Type.GDE_Interior_BG).iCostum);

        // a later close of the background window has nothing to put back: the grow window keeps its own info
        Play.Assert(Game.Click("UIRoot/BotButtons/interior"));
        // Going to the grow window after the interior hides OtherInfo and shows the regular Info
        // again.
        Play.Assert(Game.Click("UIRoot/BotButtons/grow"));
        Assert.False(Play.Active("UIRoot/Top/OtherInfo"));
        Assert.True(Play.Active("UIRoot/Top/Info"));
    }

    [Fact]
    public void ReusedCellsShowTheirPriceAgain()
    {
        Enter(0);
        Closet(1);
        // In Tui's closet, cell 0 is the gacha, whose price text is hidden.
        Assert.False(Play.Active(Cell(0, "txt_Buy")));

        Play.Assert(Game.Click("UIRoot/BotButtons/interior"));
        // The same clone is reused for the interior list, where its price text must come back,
        // showing Purchased for the owned background.
        Assert.Equal(Localization.Get("Purchased"), Play.Text(Cell(0, "txt_Buy")));
        Assert.True(Play.Active(Cell(0, "txt_Buy")));
    }

    [Fact]
    public void GachaGrantsANewCostumeOrSellsAnOwnedOne()
    {
        Enter(135);
        Closet(1);

        Buy(0);
        Assert.Equal(Localization.Get("Gacha_Explain"), Play.Text("UIRoot/PopUp/Box(Clone)/txtContents"));
        Play.Assert(Game.Click("UIRoot/PopUp/Box(Clone)/btnYes"));
        Assert.Equal(0, Seeds());
        Assert.Equal(2, Play.Mice.HasMouseCostumeCount(GDE_Mouse_Type.GDE_Mouse_Tui));
        // The draw animation plays for two seconds before the box with the result shows.
        Assert.True(Play.Active("UIRoot/PopUp/Costume(Clone)/GachaAniObj"));
        Game.Wait(2f);
        Assert.True(Play.Active("UIRoot/PopUp/Costume(Clone)/BoxObj"));
        Assert.False(Play.Active("UIRoot/PopUp/Costume(Clone)/GachaAniObj"));
        // The draw is random between costumes 1 and 2, so the one now owned decides the rest of
        // the test.
        int iCostume = Play.Mice.HasMouseCostume(GDE_Mouse_Type.GDE_Mouse_Tui, 1) ? 1 : 2;
        Play.Assert(Game.Click("UIRoot/PopUp/Costume(Clone)/btnNo"));
        Assert.Equal("Tui_" + iCostume, Atlas(TUI));

        // both rolls can only give what is owned now: sell it, or watch an ad for a last roll
        Play.Data.AddData(CurrencyDataType.SunSeed, 3 - iCostume == 1 ? 100 : 200);
        Buy(4 - iCostume);
        Play.Assert(Game.Click("UIRoot/PopUp/Costume(Clone)/btnNo"));
        // 150 more pays for a second draw, which can only give a costume already owned.
        Play.Data.AddData(CurrencyDataType.SunSeed, 150);
        Buy(0);
        Play.Assert(Game.Click("UIRoot/PopUp/Box(Clone)/btnYes"));
        Game.Wait(2f);
        Assert.Equal(Localization.Get("Sale"), Play.Text("UIRoot/PopUp/Costume(Clone)/btnNo/txtString"));
        Assert.True(Play.Active("UIRoot/PopUp/Costume(Clone)/btnYes"));
        // The yes button plays a rewarded ad for one more roll and is hidden after it.
        Play.Assert(Game.Click("UIRoot/PopUp/Costume(Clone)/btnYes"));
        Assert.Contains("AD: rewarded ad shown", m_Log.ToString());
        Game.Wait(2f);
        Assert.False(Play.Active("UIRoot/PopUp/Costume(Clone)/btnYes"));
        // After the roll, the no button (Sale) sells the result, closing the popup and adding
        // between 30 and 100 seeds.
        Play.Assert(Game.Click("UIRoot/PopUp/Costume(Clone)/btnNo"));
        Assert.Null(Game.Find("UIRoot/PopUp/Costume(Clone)"));
        Assert.InRange(Seeds(), 30, 100);
        Assert.Equal(Localization.Get("Sale_Chstume"), Play.Text("UIRoot/PopUp/Box(Clone)/txtTitle"));
        // Selling does not take away an owned costume: all three stay.
        Assert.Equal(3, Play.Mice.HasMouseCostumeCount(GDE_Mouse_Type.GDE_Mouse_Tui));
    }

    [Fact]
    public void CostumeBookWalksOwnedCostumesAndBoughtStocks()
    {
        // 115 seeds pay for one 100-seed costume.
        Enter(100);
        Closet(1);
        Assert.False(Play.Active(BOOK + "Farm"));
        Play.Assert(Game.Click("UIRoot/BotButtons/menu_down"));
        Game.Wait(1f);

        // bought after the book first showed, the farm still stands on the ground
        GDS_ClientDefine.GDS_Stock farm = Play.Data.GetStockData(GDE_Mouse_Type.GDE_Mouse_Tui, GDE_Stock_Type.GDE_Stock_Farm);
        // The farm is marked bought directly in the data while the closet is closed, so the book
        // must pick it up when it is opened again.
        Play.Mice.ChangeStockBoughtData(farm.ID, true);
        Closet(1);
        // The ground band is y from −529 to −249; the drag test below uses the same band.
        Assert.InRange(Game.Find(BOOK + "Farm/Img").transform.localPosition.y, -529f, -249f);
        Buy(2);
        Play.Assert(Game.Click("UIRoot/PopUp/Costume(Clone)/btnNo"));

        // One book entry per owned costume: Tui_0 and the just bought Tui_1.
        Assert.Equal(2, Game.Find("UIRoot/CostumeBook").GetComponentsInChildren<Mouse_CostumeBook>().Length);
        Assert.Equal("Tui_1", Atlas(BOOK + "Mouse_CostumeBook(Clone)#1/AnimObj"));
        Assert.Equal("FoodFarm_0", Game.Find(BOOK + "Farm/Img").GetComponent<UISprite>().spriteName);
        Assert.True(Play.Active(BOOK + "Farm"));
        Assert.False(Play.Active(BOOK + "Landmark"));

        // let go above the ground, they fall back onto it
        foreach (string strPath in new string[] { BOOK + "Mouse_CostumeBook(Clone)/AnimObj", BOOK + "Farm/Img" })
        {
            Transform tr = Game.Find(strPath).transform;
            // A drag of 600 upward lifts the object above −250, and after a second it is back
            // inside the ground band.
            Play.Assert(Game.Drag(strPath, 0f, 600f));
            Assert.True(-250f < tr.localPosition.y);
            Game.Wait(1f);
            Assert.InRange(tr.localPosition.y, -529f, -249f);
        }
    }

    [Fact]
    public void ShopSellsForAdsAndTheSetItemOnlyWhenPaid()
    {
        Enter(0);
        Play.Assert(Game.Click("UIRoot/BotButtons/shop"));
        // The shop lists one cell per row of DB_ShopEtcMgr.
        Assert.Equal(Play.Data.DB_ShopEtcMgr.DataList.Count, Game.Find("UIRoot/Menu/Window_Shop").GetComponentsInChildren<ShopCell>().Length);
        string SHOP = "UIRoot/Menu/Window_Shop/ShopCell(Clone)#";

        // Cell 6 grants seeds for an ad: 15 becomes 25.
        Play.Assert(Game.Click(SHOP + "6/img_Use"));
        Assert.Equal(25, Seeds());
        Assert.Equal(Localization.Get("Shop_Seed_AD"), Play.Text("UIRoot/PopUp/BuyComplete(Clone)/txtTitle"));
        Play.Assert(Game.Click("UIRoot/PopUp/BuyComplete(Clone)/btnNo"));

        Play.Assert(Game.Click(SHOP + "0/img_Use"));
        Assert.Equal("￦33,000", Play.Text("UIRoot/PopUp/SetItem(Clone)/txt_Money"));
        // While TestPays is false, the set item is not granted, seeds stay at 25, and its popup
        // stays open.
        Play.Assert(Game.Click("UIRoot/PopUp/SetItem(Clone)/img_Btn"));
        Assert.Equal(25, Seeds());
        Assert.False(Play.Mice.HasMouseCostume(GDE_Mouse_Type.GDE_Mouse_Tui, 3));
        Assert.True(Play.Active("UIRoot/PopUp/SetItem(Clone)"));

        BillingService.TestPays = true;
        // With payment passing, the set item gives 500 seeds (25 → 525), Tui's costume 3,
        // background 3, the banner removal and ThreeFriends, and its cell then reads Purchased.
        Play.Assert(Game.Click("UIRoot/PopUp/SetItem(Clone)/img_Btn"));
        Assert.Null(Game.Find("UIRoot/PopUp/SetItem(Clone)"));
        Assert.Equal(Localization.Get("Shop_SetItem"), Play.Text("UIRoot/PopUp/BuyComplete(Clone)/txtTitle"));
        Assert.Equal(525, Seeds());
        Assert.Equal("Tui_3", Atlas(TUI));
        Assert.True(Play.Active("UIRoot/Game_Playground/Background/BG_3(Clone)"));
        Assert.True(MonoSingleton<GameManager>.instance.NoBanner);
        Assert.True(Play.Mice.ThreeFriends);
        Assert.Equal(Localization.Get("Purchased"), Play.Text(SHOP + "0/txt_Use"));

        Restart();
        // After Restart, the set item's other mouse and interior items, its purchase record and
        // the seeds are still there.
        Assert.True(Play.Mice.HasMouseCostume(GDE_Mouse_Type.GDE_Mouse_Rabbit, 3));
        Assert.True(Play.Mice.HasInteriorCostume(GDE_Interior_Type.GDE_Interior_Bowl, 3));
        Assert.True(Play.Mice.HasShopEtcPurchaseData(1, true));
        Assert.Equal(525UL, Play.Currency(CurrencyDataType.SunSeed));
    }

    [Fact]
    public void BoughtThingsSurviveARestart()
    {
        // 215 seeds: the costume and the background take 100 each, leaving 15 as checked after the
        // restart.
        Enter(200);
        Closet(1);
        Buy(2);
        Play.Assert(Game.Click("UIRoot/PopUp/Costume(Clone)/btnNo"));
        Play.Assert(Game.Click("UIRoot/BotButtons/interior"));
        Buy(1);
        // The income string is taken before Restart, to check that the background buff is applied
        // again on load.
        string strSec = Play.Data.GetString_ChargePerSec(true);

        Restart();
        // Restart stops at the title, so Start must be clicked before the playground is checked.
        Play.Assert(Game.Click("Intro/Start"));
        Assert.Equal("Tui_1", Atlas(TUI));
        Assert.True(Play.Active("UIRoot/Game_Playground/Background/BG_1(Clone)"));
        Assert.Equal(strSec, Play.Text("UIRoot/Top/Info/PerSec"));
        Assert.Equal(15UL, Play.Currency(CurrencyDataType.SunSeed));

        Closet(1);
        Assert.Equal("Closet (2/4)", Play.Text("UIRoot/Menu/Label"));
        // The bought costume is still the one in use after loading.
        Assert.Equal(Localization.Get("BeInUse"), Play.Text(Cell(2, "txt_Use")));
    }
}
