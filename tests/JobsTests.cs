/*
 * Plays the part-time jobs, power plants and stocks through their menu windows and checks the UI
 * against the saved state in Play.Data and Play.Mice. Each test starts a game in m_strDir. It
 * raises mouse levels with Level, opens windows with Click or OpenArbeit, and measures money
 * changes with AssertGain. Level clears Electricity after each upgrade, so a test only has the
 * money it grants itself through MoneySellStock before a purchase. The restart test edits the
 * saved job list inside the Restart delegate, so the reloaded game reads a start time chosen by
 * the test.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Part-time jobs, power plants and stocks, played through the menu windows behind the arbeit and stock buttons.
public class JobsTests : GameTest
{
    const string ARBEIT = "UIRoot/Menu/Window_Arbeit/ArbeitCell(Clone)";
    const string PLANT = "UIRoot/Menu/Window_PowerPlant/PowerPlantCell(Clone)";
    const string STOCK = "UIRoot/Menu/Window_Stock/StockCell(Clone)";
    const string TIP = "UIRoot/Tooltip/Text";

    // levels the mouse up to _iLv as a paid level-up does, then clicks through the event it brings
    static void Level(GDE_Mouse_Type _eType, int _iLv)
    {
        Play.Data.MoneySellStock(Play.Big(1, 30).GetData());
        Assert.True(Play.Mice.OnProcessUpGrade(_eType, _iLv - Play.Mice.GetMouseInfo(_eType).iLv));
        // Clearing after the upgrade leaves the balance empty, so later "not without the
        // electricity" checks really have no money to spend.
        Play.Data.Electricity.Clear();
        Play.Talk();
    }

    static void Click(string _strPath)
    {
        // Play.Talk after the wait finishes any subtitle the click brought, so the next click
        // reaches the window and not the talk.
        Play.Assert(Game.Click(_strPath));
        Game.Wait(1f);
        Play.Talk();
    }

    static void OpenArbeit()
    {
        Click("UIRoot/BotButtons/menu_up");
        Click("UIRoot/BotButtons/arbeit");
    }

    // the electricity since _dBefore is _dPay, give or take the passive income of the frame
    static void AssertGain(double _dBefore, double _dPay)
    {
        // The lower bound allows 0.1 % below _dPay and the upper bound 0.1 % above plus five
        // seconds of passive income. For example, a pay of 1000 with 2 per second accepts 999 to
        // 1011. With _dPay 0, only income between 0 and 5 seconds' worth passes.
        Assert.InRange(Play.Money - _dBefore, _dPay - Math.Abs(_dPay) * 0.001, _dPay + Math.Abs(_dPay) * 0.001 + 5 * Play.Value(Play.Data.Electricity_Per_Sec));
    }

    static double Remaining(string _strCell)
    {
        // The remaining time is shown as a TimeSpan string, so "00:01:30" reads as 90 seconds.
        return TimeSpan.Parse(Play.Text(_strCell + "/txt_RmainTime")).TotalSeconds;
    }

    static string Label(string _strCell)
    {
        return Play.Text(_strCell + "/img_Btn/txt_Btn");
    }

    [Fact]
    public void ArbeitRunsDownThenPaysCountsAndPromotes()
    {
        Play.Enter(m_strDir);
        Level(GDE_Mouse_Type.GDE_Wheel, 30);
        Level(GDE_Mouse_Type.GDE_Mouse_Tui, 50);
        // The job window is opened with no can_Arbeit event left pending at this point.
        Assert.False(Play.Data.NeedEvent(EEvent.can_Arbeit));
        OpenArbeit();
        Assert.Equal(Localization.Get("Arbeit"), Play.Text("UIRoot/Menu/Label"));
        // The window holds one ArbeitCell per entry in DB_ArbeitMgr.
        Assert.Equal(Play.Data.DB_ArbeitMgr.DataList.Count, Game.Find("UIRoot/Menu/Window_Arbeit").GetComponentsInChildren<ArbeitCell>().Length);

        GDS_ClientDefine.GDS_Arbeit data = Play.Data.GetArbeitData(1);
        Assert.Equal(Localization.Get(data.Name), Play.Text(ARBEIT + "/txt_Name"));
        Assert.False(Play.Active(ARBEIT + "/Lock"));
        Assert.Equal(Localization.Get("Arbeit_Start"), Label(ARBEIT));
        // Before starting, the cell shows the job's full Time.
        Assert.Equal((double)data.Time, Remaining(ARBEIT));

        Play.Assert(Game.Click(ARBEIT + "/img_Btn"));
        // Halfway through: the button hides, the tag shows, and both the remaining time and the
        // gauge stand near half. The remaining time may lag by up to 2 s.
        Game.Wait(data.Time / 2f);
        Assert.False(Play.Active(ARBEIT + "/img_Btn"));
        Assert.True(Play.Active(ARBEIT + "/obj_Tag"));
        Assert.InRange(Remaining(ARBEIT), data.Time / 2 - 2.0, data.Time / 2 + 1.0);
        Assert.InRange(Game.Find(ARBEIT + "/img_Guage").GetComponent<UISprite>().fillAmount, 0.49f, 0.51f);

        // a click while it runs does nothing
        Assert.StartsWith("not active", Game.Click(ARBEIT + "/img_Btn"));
        // The running job already exists in Play.Mice with Doing set and no completed count.
        Assert.True(Play.Mice.FindArbeitData(data.ID).Doing);
        Assert.Equal(0u, Play.Mice.FindArbeitData(data.ID).Count);

        // The extra second makes sure the job has finished before the end label and full gauge are
        // checked.
        Game.Wait(data.Time / 2f + 1f);
        Assert.Equal(Localization.Get("Arbeit_End"), Label(ARBEIT));
        Assert.Equal(1f, Game.Find(ARBEIT + "/img_Guage").GetComponent<UISprite>().fillAmount);
        // The finished button shows the pay before it is collected. After collecting, the same
        // text shows the count.
        Assert.Equal(Play.Big(data.Power, data.Power_Unit).GetValString(), Play.Text(ARBEIT + "/img_Btn/txt_BtnMoney"));
        double dBefore = Play.Money;
        Play.Assert(Game.Click(ARBEIT + "/img_Btn"));
        AssertGain(dBefore, Play.Value(Play.Big(data.Power, data.Power_Unit)));
        Assert.Equal(string.Format(Localization.Get("Arbeit_Count"), 1), Play.Text(ARBEIT + "/img_Btn/txt_BtnMoney"));
        Assert.Equal(Localization.Get("Promotion_0"), Play.Text(ARBEIT + "/txt_PositionName"));

        // the tenth job brings the next title
        for (int i = 1; i < 10; ++i)
        {
            Play.Assert(Game.Click(ARBEIT + "/img_Btn"));
            Game.Wait(data.Time + 1f);
            Play.Assert(Game.Click(ARBEIT + "/img_Btn"));
        }
        Assert.Equal(10u, Play.Mice.FindArbeitData(data.ID).Count);
        Assert.Equal(Localization.Get("Promotion_1"), Play.Text(ARBEIT + "/txt_PositionName"));
        Assert.Equal(string.Format(Localization.Get("Arbeit_Count"), 10), Play.Text(ARBEIT + "/img_Btn/txt_BtnMoney"));

        // the pay: Power x (1 + Count x 0.01 + min(Count / 10, 9) x 10)
        Play.Assert(Game.Click(ARBEIT + "/img_Btn"));
        Game.Wait(data.Time + 1f);
        dBefore = Play.Money;
        Play.Assert(Game.Click(ARBEIT + "/img_Btn"));
        // With Count 10 the factor is 1 + 0.1 + min(1, 9) × 10 = 11.1 times Power.
        AssertGain(dBefore, Play.Value(Play.Big(data.Power, data.Power_Unit)) * (1 + 10 * 0.01 + 10));

        // a mouse below the start level cannot take a job
        Assert.True(Play.Active(ARBEIT + "#1/Lock"));
        Play.Assert(Game.Click(ARBEIT + "#1/img_Btn"));
        Assert.Null(Play.Mice.FindArbeitData(Play.Data.GetArbeitData(2).ID));
    }

    [Fact]
    public void PowerPlantIsBoughtOnceAndRaisesTheTap()
    {
        Play.Enter(m_strDir);
        // The stock button opens the power plant window first, as its Power_Station label shows.
        Level(GDE_Mouse_Type.GDE_Wheel, 105);
        Click("UIRoot/BotButtons/stock");
        Assert.Equal(Localization.Get("Power_Station"), Play.Text("UIRoot/Menu/Label"));
        // The window holds one PowerPlantCell per entry in DB_PowerStationMgr.
        Assert.Equal(Play.Data.DB_PowerStationMgr.DataList.Count, Game.Find("UIRoot/Menu/Window_PowerPlant").GetComponentsInChildren<PowerPlantCell>().Length);

        GDS_ClientDefine.GDS_PowerStation data = Play.Data.GetPowerStationData(1);
        BigData cost = Play.Big(data.Cost, data.Cost_Unit);
        Assert.Equal(Localization.Get(data.Name), Play.Text(PLANT + "/txt_Name"));
        Assert.False(Play.Active(PLANT + "/Lock"));
        Assert.Equal(Localization.Get("Buy"), Label(PLANT));
        Assert.Equal(cost.GetValString(), Play.Text(PLANT + "/img_Btn/txt_BtnMoney"));

        // not without the electricity
        Play.Assert(Game.Click(PLANT + "/img_Btn"));
        Assert.Null(Play.Mice.FindPowerPlantBoughtData(data.ID));
        Assert.Equal(Localization.Get("Buy"), Label(PLANT));

        // The cost is granted twice before buying. The purchase must still take exactly one cost
        // away.
        Play.Data.MoneySellStock(cost.GetData());
        Play.Data.MoneySellStock(cost.GetData());
        double dBefore = Play.Money;
        Play.Assert(Game.Click(PLANT + "/img_Btn"));
        AssertGain(dBefore, -Play.Value(cost));
        Assert.Equal(Localization.Get("Purchased"), Label(PLANT));
        Assert.Equal(Localization.Get(data.Name), Play.Text("UIRoot/PopUp/BuyComplete(Clone)/txtTitle"));
        // Buff is counted in tenths of a percent. A Buff of 200 shows "(120%)" on the tap and
        // multiplies each tap by 1.2.
        Assert.EndsWith(string.Format("({0}%)", 100 + data.Buff / 10), Play.Text("UIRoot/Top/Info/PerTap"));
        dBefore = Play.Money;
        // One tap on the cycle pays the per-tap electricity raised by the plant's buff.
        Play.Assert(Game.Click("UIRoot/Game_Playground/Cycle"));
        AssertGain(dBefore, Play.Value(Play.Data.Electricity_Per_Tap) * (1 + data.Buff * 0.001));

        // not twice
        dBefore = Play.Money;
        // A second click on a purchased plant takes no money, and the buff in Play.Mice stays one
        // plant's Buff rather than doubling.
        Play.Assert(Game.Click(PLANT + "/img_Btn"));
        AssertGain(dBefore, 0);
        Assert.Equal(data.Buff, Play.Mice.PowerStation_Buff);
    }

    [Fact]
    public void StocksAreBoughtAndSoldPerTab()
    {
        Play.Enter(m_strDir);
        Level(GDE_Mouse_Type.GDE_Wheel, 30);
        // Tui at 100 opens the farm tab. The landmark tab is only checked after Tui reaches 200
        // further down.
        Level(GDE_Mouse_Type.GDE_Mouse_Tui, 100);
        GDS_ClientDefine.GDS_Stock farm = Play.Data.GetStockData(GDE_Mouse_Type.GDE_Mouse_Tui, GDE_Stock_Type.GDE_Stock_Farm);
        GDS_ClientDefine.GDS_Stock landmark = Play.Data.GetStockData(GDE_Mouse_Type.GDE_Mouse_Tui, GDE_Stock_Type.GDE_Stock_Landmark);

        Click("UIRoot/BotButtons/stock");
        Click("UIRoot/BotButtons/stock_farm");
        Assert.Equal(Localization.Get("Land"), Play.Text("UIRoot/Menu/Label"));
        // one cell per mouse the player has
        Assert.Single(Game.Find("UIRoot/Menu/Window_Stock").GetComponentsInChildren<StockCell>());
        Assert.Equal(Localization.Get(farm.StockName), Play.Text(STOCK + "/txt_Name"));
        Assert.Equal(Play.Big(farm.Cost, farm.Cost_Unit).GetValString(), Play.Text(STOCK + "/Btn/txt_BtnMoney"));

        // Big(1, 5) is granted so the farm's cost can be paid.
        Play.Data.MoneySellStock(Play.Big(1, 5).GetData());
        double dBefore = Play.Money;
        Play.Assert(Game.Click(STOCK + "/Btn"));
        AssertGain(dBefore, -Play.Value(Play.Big(farm.Cost, farm.Cost_Unit)));
        // A bought stock turns its button to "Sale", and the purchase is stored in Play.Mice under
        // the stock's ID.
        Assert.Equal(Localization.Get("Sale"), Play.Text(STOCK + "/Btn/txt_Btn"));
        Assert.NotNull(Play.Mice.FindStockBoughtData(farm.ID));

        // the farm stands in Tui's costume book
        Click("UIRoot/BotButtons/menu_down");
        Click("UIRoot/BotButtons/menu_up");
        // GrowCell "#1" is Tui's grow cell. Its costume button shows the ground of the costume
        // book, where only the bought farm is active.
        Click("UIRoot/Menu/Window_Grow/GrowCell(Clone)#1/GrowCostumBtn");
        Assert.True(Play.Active("UIRoot/CostumeBook/Ground/Farm"));
        Assert.False(Play.Active("UIRoot/CostumeBook/Ground/Landmark"));

        Level(GDE_Mouse_Type.GDE_Mouse_Tui, 200);
        Click("UIRoot/BotButtons/menu_down");
        Click("UIRoot/BotButtons/stock");
        Click("UIRoot/BotButtons/stock_landmark");
        Assert.Equal(Localization.Get("Landmark"), Play.Text("UIRoot/Menu/Label"));
        Assert.Equal(Localization.Get(landmark.StockName), Play.Text(STOCK + "/txt_Name"));
        Assert.Equal(Localization.Get("Buy"), Play.Text(STOCK + "/Btn/txt_Btn"));

        // selling returns the cost
        Click("UIRoot/BotButtons/stock_farm");
        dBefore = Play.Money;
        Play.Assert(Game.Click(STOCK + "/Btn"));
        AssertGain(dBefore, Play.Value(Play.Big(farm.Cost, farm.Cost_Unit)));
        Assert.Equal(Localization.Get("Buy"), Play.Text(STOCK + "/Btn/txt_Btn"));
        Assert.Null(Play.Mice.FindStockBoughtData(farm.ID));
    }

    [Fact]
    public void JobsPlantsAndStocksSurviveARestart()
    {
        Play.Enter(m_strDir);
        // Wheel 105 opens the first power plant, and Tui levels open the farm stock. Tui is raised
        // to 100 first and then to 101 in a second step.
        Level(GDE_Mouse_Type.GDE_Wheel, 105);
        Level(GDE_Mouse_Type.GDE_Mouse_Tui, 100);
        Level(GDE_Mouse_Type.GDE_Mouse_Tui, 101);
        Play.Data.MoneySellStock(Play.Big(1, 5).GetData());
        Click("UIRoot/BotButtons/stock");
        Play.Assert(Game.Click(PLANT + "/img_Btn"));
        Click("UIRoot/BotButtons/stock_farm");
        Play.Assert(Game.Click(STOCK + "/Btn"));
        Click("UIRoot/BotButtons/menu_down");
        OpenArbeit();
        Play.Assert(Game.Click(ARBEIT + "/img_Btn"));
        // The tap text is kept so the restarted game can be checked for the same plant buff.
        string strPerTap = Play.Text("UIRoot/Top/Info/PerTap");

        // closed for 200 s since the job started
        List<ArbeitData> list = new List<ArbeitData>();
        // The delegate runs inside Restart and rewrites the saved job list, so the restarted game
        // finds a StartTime 200 s back.
        Restart(delegate
        {
            MonoSingleton<LocalDataManager>.instance.ArbeitInfo_Get(ref list);
            list[0].StartTime = DateTime.Now.AddSeconds(-200);
            MonoSingleton<LocalDataManager>.instance.ArbeitInfo_Set(list);
        });
        Play.Assert(Game.Click("Intro/Start"));

        Assert.Equal(strPerTap, Play.Text("UIRoot/Top/Info/PerTap"));
        Click("UIRoot/BotButtons/stock");
        Assert.Equal(Localization.Get("Purchased"), Label(PLANT));
        Click("UIRoot/BotButtons/stock_farm");
        Assert.Equal(Localization.Get("Sale"), Play.Text(STOCK + "/Btn/txt_Btn"));
        Click("UIRoot/BotButtons/menu_down");
        OpenArbeit();
        // The remaining time is recomputed from the game's real-time clock and the rewritten
        // StartTime. The cell may read up to 2 s less.
        double dLeft = Play.Data.GetArbeitData(1).Time - (MonoSingleton<TimeManager>.instance.GetRealTime - list[0].StartTime).TotalSeconds;
        Assert.InRange(Remaining(ARBEIT), dLeft - 2, dLeft + 1);
        // With about 200 s already gone, this range holds only for a job 1 Time of roughly 280 to
        // 300 s.
        Assert.InRange(dLeft, 80, 100);
        // The job finishes while the game runs, and the extra 2 s ensures the end label is
        // showing.
        Game.Wait((float)dLeft + 2f);
        Assert.Equal(Localization.Get("Arbeit_End"), Label(ARBEIT));
    }

    [Fact]
    public void LockedTabsAndPlantsRefuse()
    {
        Play.Enter(m_strDir);
        // At level 199 the wheel is one level short of the second plant.
        Level(GDE_Mouse_Type.GDE_Wheel, 199);
        Click("UIRoot/BotButtons/stock");
        Play.Assert(Game.Click("UIRoot/BotButtons/stock_farm"));
        // Locked tabs do not open; each one answers with its own condition tooltip.
        Assert.Equal(Localization.Get("Condition_Land"), Play.Text(TIP));
        Play.Assert(Game.Click("UIRoot/BotButtons/stock_landmark"));
        Assert.Equal(Localization.Get("Condition_Landmark"), Play.Text(TIP));

        // the second plant wants the wheel at 200
        Play.Data.MoneySellStock(Play.Big(1, 10).GetData());
        Assert.True(Play.Active(PLANT + "#1/Lock"));
        // The lock text fills Condition_Cell with the wheel's level-0 name and the required level
        // 200.
        Assert.Equal(string.Format(Localization.Get("Condition_Cell"), Localization.Get(GameDefine.GetMouseName(GDE_Mouse_Type.GDE_Wheel, 0)), 200), Play.Text(PLANT + "#1/Lock/txt_Lock"));
        // A locked plant's click changes nothing, so no plant with ID 2 is recorded.
        Play.Assert(Game.Click(PLANT + "#1/img_Btn"));
        Assert.Null(Play.Mice.FindPowerPlantBoughtData(2));

        Level(GDE_Mouse_Type.GDE_Wheel, 200);
        Play.Data.MoneySellStock(Play.Big(1, 10).GetData());
        // The tab is reopened so the cells are shown again after the level change.
        Click("UIRoot/BotButtons/stock_powerplant");
        Assert.False(Play.Active(PLANT + "#1/Lock"));
        Play.Assert(Game.Click(PLANT + "#1/img_Btn"));
        Assert.NotNull(Play.Mice.FindPowerPlantBoughtData(2));
        // Only the second plant is bought, so plants do not have to be bought in order.
        Assert.Null(Play.Mice.FindPowerPlantBoughtData(1));

        // Tui at 100 opens the farm tab, but the landmark tab still refuses with its condition.
        Level(GDE_Mouse_Type.GDE_Mouse_Tui, 100);
        Click("UIRoot/BotButtons/stock_farm");
        Assert.Equal(Localization.Get("Land"), Play.Text("UIRoot/Menu/Label"));
        Play.Assert(Game.Click("UIRoot/BotButtons/stock_landmark"));
        Assert.Equal(Localization.Get("Condition_Landmark"), Play.Text(TIP));
    }
}
