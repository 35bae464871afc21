/*
 * Plays the grow window through clicks and holds on its cells, addressed by mouse type. It checks
 * labels, prices paid, levels, fired events and the saved mouse list. Helpers reach a state
 * quickly by setting levels on the live MouseInfo or adding electricity by limb, then wait for the
 * half-second button check before clicking. Event checks call OnProcessUpGrade directly, read
 * NeedEvent to see which event fired, and click the story through with Play.Talk before the next.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The grow window: level up the wheel and the mice, multi-level, the unlock chain, new friends, special mice, level events, replay, saving.
public class GrowTests : GameTest
{
    const string WINDOW = "UIRoot/Menu/Window_Grow/";
    const GDE_Mouse_Type WHEEL = GDE_Mouse_Type.GDE_Wheel;
    const GDE_Mouse_Type TUI = GDE_Mouse_Type.GDE_Mouse_Tui;
    const GDE_Mouse_Type RUI = GDE_Mouse_Type.GDE_Mouse_Rui;

    // the cells follow the mouse types: wheel first
    static string Cell(GDE_Mouse_Type _eType, string _strPart = null)
    {
        // The wheel's enum value is 0, so its cell is #0 and Tui's is #1.
        return WINDOW + "GrowCell(Clone)#" + (int)_eType + (null == _strPart ? "" : "/" + _strPart);
    }

    static MouseInfo Info(GDE_Mouse_Type _eType)
    {
        return Play.Mice.GetMouseInfo(_eType);
    }

    // into the game, the grow window open and its tutorial done
    void OpenGrow()
    {
        Enter();
        Play.Assert(Game.Click("UIRoot/BotButtons/menu_up"));
        Game.Wait(1f);
        Play.Talk();
    }

    // electricity as 1000^_iUnit, and the buttons' check (every 0.5 s) sees it
    static void Money(int _iUnit)
    {
        // Add(1, _iUnit) puts one at limb _iUnit, so Money(3) is 1,000,000,000.
        Play.Data.Electricity.Add(1, _iUnit);
        Game.Wait(0.5f);
    }

    static void Unlock(GDE_Mouse_Type _eType)
    {
        // Tui opens by having its tutorial event saved. Each later mouse opens when the one before
        // it is set to level 10.
        if (TUI == _eType)
            Play.Data.SaveEventInfo(EEvent.Tutorial_LevelUp_Tui);
        else
            Info(_eType - 1).iLv = 10;
    }

    // a frame of income may come with the click
    static void AssertPaid(double _dBefore, double _dPrice)
    {
        // dPaid is what left the balance. A frame's per-second income may land in between, so the
        // price less one second's income also passes.
        double dPaid = _dBefore - Play.Money;
        Assert.True(_dPrice == dPaid || _dPrice - Play.Value(Play.Data.Electricity_Per_Sec) == dPaid, dPaid.ToString());
    }

    static double Price(GDE_Mouse_Type _eType, int _iUp = 1)
    {
        // _iUp is the number of levels bought at once; Play.Value turns the BigData price into a
        // double.
        return Play.Value(Play.Mice.Calculation_AllPrice(Info(_eType), _iUp));
    }

    [Fact]
    public void ShortPressLevelsUpUntilMoneyRunsOut()
    {
        OpenGrow();
        Assert.Equal("Lv.1", Play.Text(Cell(WHEEL, "GrowInfo/txt_Lv")));
        Assert.Equal("100A", Play.Text(Cell(WHEEL, "GrowUpBtn/txt_UpGold")));
        // 100 is exactly the wheel's first price: 80 + 20 * T(1).
        Play.Data.Electricity.Add(100);
        Game.Wait(0.5f);
        Assert.False(Play.Active(Cell(WHEEL, "GrowUpBtn/Img_Disable")));
        double dBefore = Play.Money;

        Play.Assert(Game.Click(Cell(WHEEL, "GrowUpBtn")));
        AssertPaid(dBefore, 100);
        Assert.Equal("Lv.2", Play.Text(Cell(WHEEL, "GrowInfo/txt_Lv")));
        // The wheel at level 2 gives 10 * (1 + 0.3 * (3 - 1)) = 16 per tap. The next level costs
        // 80 + 20 * 6 = 140 and brings 25, which is 9 more.
        Assert.Equal("16A(100%)", Play.Text(Cell(WHEEL, "GrowInfo/txt_Power")));
        Assert.Equal(16, Play.Value(Play.Data.Electricity_Per_Tap));
        Assert.Equal("140A", Play.Text(Cell(WHEEL, "GrowUpBtn/txt_UpGold")));
        Assert.Equal("+9A", Play.Text(Cell(WHEEL, "GrowUpBtn/txt_AddPower")));

        // short of money: grey, and a press does nothing; once it is earned, the check (every 0.5 s) lets it go
        Assert.True(Play.Active(Cell(WHEEL, "GrowUpBtn/Img_Disable")));
        Play.Assert(Game.Click(Cell(WHEEL, "GrowUpBtn")));
        Assert.Equal(2, Info(WHEEL).iLv);
        Play.Data.Electricity.Add(140);
        Game.Wait(0.5f);
        Assert.False(Play.Active(Cell(WHEEL, "GrowUpBtn/Img_Disable")));

        // a mouse: per second rises
        Unlock(TUI);
        // Money(2), a million, covers Tui's 1000 + 10 * T(1) = 1010. At level 2 Tui brings 16 a
        // second.
        Money(2);
        Play.Assert(Game.Click(Cell(TUI, "GrowUpBtn")));
        Assert.Equal("Lv.2", Play.Text(Cell(TUI, "GrowInfo/txt_Lv")));
        Assert.Equal(16, Play.Value(Play.Data.Electricity_Per_Sec));

        // the last level
        Info(TUI).iLv = Play.Data.constant_MAX_Level - 1;
        // With Tui one level short of the maximum, Money(5) adds 1000^5 for the last level.
        Money(5);
        Play.Assert(Game.Click(Cell(TUI, "GrowUpBtn")));
        Assert.Equal(Play.Data.constant_MAX_Level, Info(TUI).iLv);
        Assert.Equal("MAX", Play.Text(Cell(TUI, "GrowUpBtn/txt_LvUp")));
        Assert.False(Play.Active(Cell(TUI, "GrowUpBtn/txt_UpGold")));
        // At the maximum a press changes nothing.
        Play.Assert(Game.Click(Cell(TUI, "GrowUpBtn")));
        Assert.Equal(Play.Data.constant_MAX_Level, Info(TUI).iLv);
    }

    [Fact]
    public void LongPressOrQuickPressesShowTheMultiLevelButtons()
    {
        OpenGrow();
        // 4480 is the price of ten wheel levels from 1: 80 + 20 * (1 + 3 + ... + 55) = 80 + 20 *
        // 220.
        Play.Data.Electricity.Add(4480);
        Assert.False(Play.Active(Cell(WHEEL, "GrowUp10Btn")));

        // Holding for 1.2 s buys nothing and brings up the 10 and 100 buttons. The 100 button is
        // grey because 4480 covers only ten levels.
        Play.Assert(Game.Hold(Cell(WHEEL, "GrowUpBtn"), 1.2f));
        Assert.Equal(1, Info(WHEEL).iLv);
        Assert.True(Play.Active(Cell(WHEEL, "GrowUp10Btn")));
        Assert.Equal("Lv 10UP", Play.Text(Cell(WHEEL, "GrowUp10Btn/txt_LvUp")));
        Assert.Equal("4.48B", Play.Text(Cell(WHEEL, "GrowUp10Btn/txt_UpGold")));
        Assert.Equal("Lv 100UP", Play.Text(Cell(WHEEL, "GrowUp100Btn/txt_LvUp")));
        Assert.True(Play.Active(Cell(WHEEL, "GrowUp100Btn/Img_Disable")));

        double dBefore = Play.Money;
        Play.Assert(Game.Click(Cell(WHEEL, "GrowUp10Btn")));
        Assert.Equal(11, Info(WHEEL).iLv);
        AssertPaid(dBefore, 4480);
        // Talk clicks through the story that level 10 brings; 2.1 s later the extra buttons are
        // hidden again.
        Play.Talk();
        Game.Wait(2.1f);
        Assert.False(Play.Active(Cell(WHEEL, "GrowUp10Btn")));
        Assert.False(Play.Active(Cell(WHEEL, "GrowUp100Btn")));

        // four presses within a second; with money for a thousand levels the big button offers 1000
        Money(4);
        for (int i = 0; i < 4; ++i)
            Play.Assert(Game.Click(Cell(WHEEL, "GrowUpBtn")));
        Assert.True(Play.Active(Cell(WHEEL, "GrowUp100Btn")));
        Assert.Equal("Lv 1000UP", Play.Text(Cell(WHEEL, "GrowUp100Btn/txt_LvUp")));
        Play.Assert(Game.Click(Cell(WHEEL, "GrowUp100Btn")));
        // Four presses take the wheel from 11 to 15, and a thousand more reach 1015.
        Assert.Equal(1015, Info(WHEEL).iLv);

        // the money drops below a thousand levels' price: the button steps down to 100 levels and says so
        Play.Data.Electricity.Clear();
        // The balance becomes exactly the price of a hundred levels from 1015, passed in as limbs.
        Play.Data.Electricity.Add(Play.Mice.Calculation_AllPrice(Info(WHEEL), 100).GetData());
        Game.Wait(0.5f);
        Assert.Equal("Lv 100UP", Play.Text(Cell(WHEEL, "GrowUp100Btn/txt_LvUp")));
        Play.Assert(Game.Click(Cell(WHEEL, "GrowUp100Btn")));
        Assert.Equal(1115, Info(WHEEL).iLv);
    }

    [Fact]
    public void AMouseStaysLockedUntilTheOneBeforeReachesTen()
    {
        OpenGrow();
        Money(3);
        Assert.True(Play.Active(Cell(TUI, "Lock")));
        Assert.Equal("Wheel Lv.30 needed", Play.Text(Cell(TUI, "Lock/LockLabel")));
        Assert.True(Play.Active(Cell(RUI, "Lock")));
        Assert.Equal("Tui Lv.10 needed", Play.Text(Cell(RUI, "Lock/LockLabel")));
        // A locked cell ignores the press, so Tui stays at 1 and Rui at 0.
        Play.Assert(Game.Click(Cell(TUI, "GrowUpBtn")));
        Play.Assert(Game.Click(Cell(RUI, "GrowUpBtn")));
        Assert.Equal(1, Info(TUI).iLv);
        Assert.Equal(0, Info(RUI).iLv);

        // wheel 30 frees Tui, Tui 10 frees Rui
        Info(WHEEL).iLv = 29;
        Play.Assert(Game.Click(Cell(WHEEL, "GrowUpBtn")));
        // Talk clicks through what the new level fired, and after the half-second check the lock
        // is gone.
        Play.Talk();
        Game.Wait(0.5f);
        Assert.False(Play.Active(Cell(TUI, "Lock")));
        Info(TUI).iLv = 9;
        Play.Assert(Game.Click(Cell(TUI, "GrowUpBtn")));
        Play.Talk();
        Game.Wait(0.5f);
        Assert.False(Play.Active(Cell(RUI, "Lock")));
        Assert.True(Play.Active(Cell(GDE_Mouse_Type.GDE_Mouse_Squirrel, "Lock")));
    }

    [Fact]
    public void TheFirstLevelOfAMouseMeetsANewFriend()
    {
        OpenGrow();
        Unlock(TUI);
        Unlock(RUI);
        Money(3);
        double dBefore = Play.Money;

        Play.Assert(Game.Click(Cell(RUI, "GrowUpBtn")));
        // Rui's first level costs 5000.
        AssertPaid(dBefore, 5000);
        Assert.Equal(1, Info(RUI).iLv);
        Assert.False(Play.Data.NeedEvent(EEvent.meet_Rui));
        Assert.NotNull(Game.Find("UIRoot/Game_Playground/Mouse_Root/Rui(Clone)"));
        // The new mouse joins the playground, which now has two.
        Assert.Equal(2, Play.Mice.GetMouseObjCount());
        // After 2 s Rui's subtitle plays; the costume popup waits until the subtitle is clicked
        // through.
        Game.Wait(2f);
        Assert.Equal(Localization.Get("Subtitle_GDE_Mouse_Rui_0"), Play.Text(Play.SUBTITLE + "/SubtitleBox/txt_Label"));
        Assert.Null(Game.Find("UIRoot/PopUp/Costume(Clone)"));

        Play.Talk();
        Assert.True(Play.Active("UIRoot/PopUp/Costume(Clone)"));
        Assert.Equal("Lv.1", Play.Text(Cell(RUI, "GrowInfo/txt_Lv")));
        Assert.Equal(35 + 10, Play.Value(Play.Data.Electricity_Per_Sec));
    }

    [Fact]
    public void SpecialMiceCostSeedsForTheirFirstLevel()
    {
        GDE_Mouse_Type gerbil = GDE_Mouse_Type.GDE_Mouse_Gerbil;
        OpenGrow();
        Unlock(gerbil);
        Money(4);
        // The gerbil's first level is priced in seeds, 100 of them, with the seed icon.
        Assert.Equal("Icon_SunflowerSeed", Game.Find(Cell(gerbil, "GrowUpBtn/Img_UpGold")).GetComponent<UISprite>().spriteName);
        Assert.Equal("100", Play.Text(Cell(gerbil, "GrowUpBtn/txt_UpGold")));

        // 15 seeds: the popup offers the shop
        Play.Assert(Game.Click(Cell(gerbil, "GrowUpBtn")));
        Assert.Equal(0, Info(gerbil).iLv);
        Assert.Equal("Not enough", Play.Text("UIRoot/PopUp/Box(Clone)/txtTitle"));
        Play.Assert(Game.Click("UIRoot/PopUp/Box(Clone)/btnYes"));
        Assert.True(Play.Active("UIRoot/Menu/Window_Shop"));
        Play.Assert(Game.Click("UIRoot/BotButtons/menu_down"));
        Game.Wait(1f);
        Play.Assert(Game.Click("UIRoot/BotButtons/menu_up"));
        Game.Wait(1f);

        // 100 seeds buy it: no electricity
        Play.Data.AddData(CurrencyDataType.SunSeed, 85);
        double dBefore = Play.Money;
        Play.Assert(Game.Click(Cell(gerbil, "GrowUpBtn")));
        Assert.Equal(1, Info(gerbil).iLv);
        Assert.Equal(0ul, Play.Currency(CurrencyDataType.SunSeed));
        // No electricity was spent, so the balance can only have risen with income. Later levels
        // show the electric icon.
        Assert.True(dBefore <= Play.Money);
        Assert.Equal("Icon_Electric", Game.Find(Cell(gerbil, "GrowUpBtn/Img_UpGold")).GetComponent<UISprite>().spriteName);
        Assert.NotNull(Game.Find("UIRoot/Game_Playground/Mouse_Root/Gerbil(Clone)"));
    }

    // levels up: _eFired has fired, _eDue (if given) is still due; then the story is clicked through
    static void Fires(GDE_Mouse_Type _eType, int _iUp, EEvent _eFired, EEvent _eDue = EEvent.End)
    {
        // Levels up directly, without a click.
        Play.Mice.OnProcessUpGrade(_eType, _iUp);
        Assert.False(Play.Data.NeedEvent(_eFired));
        if (EEvent.End != _eDue)
            Assert.True(Play.Data.NeedEvent(_eDue));
        Play.Talk();
    }

    [Fact]
    public void LevelThresholdsFireTheFirstDueEventOnce()
    {
        OpenGrow();
        Money(6);
        // Going from 9 to 10 fires the bowl event and its subtitle, and the food buff is not yet
        // done.
        Info(WHEEL).iLv = 9;
        Play.Assert(Game.Click(Cell(WHEEL, "GrowUpBtn")));
        Assert.False(Play.Data.NeedEvent(EEvent.bowl));
        Assert.NotNull(Game.Find(Play.SUBTITLE));
        Play.Talk();
        Assert.False(Play.Data.BuffInfo.IsDone(EBuffType.Food));

        // wheel 10 to 110 at once: only the power station; the others follow one per level
        Fires(WHEEL, 100, EEvent.buy_PowerStation, EEvent.Tutorial_LevelUp_Tui);
        Fires(WHEEL, 1, EEvent.Tutorial_LevelUp_Tui, EEvent.Tutorial_Cat_Appear);
        Fires(WHEEL, 1, EEvent.Tutorial_Cat_Appear);
        // With those events done, one more level brings no subtitle.
        Play.Mice.OnProcessUpGrade(WHEEL, 1);
        Assert.Null(Game.Find(Play.SUBTITLE));

        // Tui 1 to 11: make friends before the costume; at 100 the farm before the arbeit
        Fires(TUI, 10, EEvent.Tutorial_Make_Friends, EEvent.Tutorial_Costume);
        Fires(TUI, 1, EEvent.Tutorial_Costume);
        // Each call fires at most one event. can_Arbeit, due from 111, waits through buy_Landmark
        // and fires on the next single level, 212.
        Fires(TUI, 100, EEvent.buy_Farm, EEvent.can_Arbeit);
        Fires(TUI, 100, EEvent.buy_Landmark);
        Fires(TUI, 1, EEvent.can_Arbeit);

        // Rui 4: the spider; guinea pig 3: the review request
        Fires(RUI, 3, EEvent.meet_Rui, EEvent.Tutorial_Spider_Appear);
        Fires(RUI, 1, EEvent.Tutorial_Spider_Appear);
        Play.Mice.OnProcessUpGrade(GDE_Mouse_Type.GDE_Mouse_GuineaPig, 3);
        Play.Talk();
        // The guinea pig at level 3 fires the review request and opens its popup.
        Assert.False(Play.Data.NeedEvent(EEvent.Request_Assessment));
        Assert.True(Play.Active("UIRoot/PopUp/RequestAssessment(Clone)"));

        // saved
        Restart();
        // After the restart the fired events are read back from the save as done.
        foreach (EEvent eEvent in new EEvent[] { EEvent.bowl, EEvent.buy_PowerStation, EEvent.buy_Landmark, EEvent.Tutorial_Spider_Appear, EEvent.Request_Assessment })
            Assert.False(Play.Data.NeedEvent(eEvent));
    }

    [Fact]
    public void TheImageReplaysTheStoryAndMoregamesLinks()
    {
        OpenGrow();
        // The wheel's image offers nothing; Tui's offers to replay the opening.
        Play.Assert(Game.Click(Cell(WHEEL, "GrowInfo/Img")));
        Assert.Null(Game.Find("UIRoot/PopUp/Box(Clone)"));

        Play.Assert(Game.Click(Cell(TUI, "GrowInfo/Img")));
        Assert.Equal(Localization.Get("Story_Replay"), Play.Text("UIRoot/PopUp/Box(Clone)/txtTitle"));
        Play.Assert(Game.Click("UIRoot/PopUp/Box(Clone)/btnYes"));
        Assert.True(Play.Active("UIRoot/OpeningCutScene(Clone)"));
        // Skip is clicked without an assert, and the 3 s wait lets the cut scene close.
        Game.Click("UIRoot/OpeningCutScene(Clone)/Skip");
        Game.Wait(3f);

        Unlock(TUI);
        Unlock(RUI);
        Money(3);
        Play.Mice.OnProcessUpGrade(RUI, 1);
        Play.Talk();
        Game.Click("UIRoot/PopUp/Costume(Clone)/btnNo");
        Game.Wait(1f);
        // Rui's image replays its meeting subtitle, and this time no costume popup follows.
        Play.Assert(Game.Click(Cell(RUI, "GrowInfo/Img")));
        Play.Assert(Game.Click("UIRoot/PopUp/Box(Clone)/btnYes"));
        Game.Wait(2f);
        Assert.Equal(Localization.Get("Subtitle_GDE_Mouse_Rui_0"), Play.Text(Play.SUBTITLE + "/SubtitleBox/txt_Label"));
        Play.Talk();
        Assert.Null(Game.Find("UIRoot/PopUp/Costume(Clone)"));

        Play.Assert(Game.Click(WINDOW + "Moregames(Clone)"));
        // The link shows up as an OpenURL line in the console output the base class captures.
        Assert.Contains("OpenURL: http", m_Log.ToString());
    }

    [Fact]
    public void LevelsAreSavedOnTheFirstBuyEveryFifthUpgradeAndOnQuit()
    {
        OpenGrow();
        Unlock(TUI);
        Unlock(RUI);
        Money(4);
        Play.Assert(Game.Click(Cell(RUI, "GrowUpBtn")));
        Play.Talk();
        // Rui's first level is saved at once.
        Assert.Equal(1, Saved(RUI));

        for (int i = 0; i < 4; ++i)
            Play.Assert(Game.Click(Cell(WHEEL, "GrowUpBtn")));
        Assert.Equal(5, Info(WHEEL).iLv);
        // Quick presses from 2 to 5 leave the saved wheel at 1. After the 2.1 s pause the sixth
        // press saves 6 and the seventh does not.
        Assert.Equal(1, Saved(WHEEL));
        Game.Wait(2.1f);
        Play.Assert(Game.Click(Cell(WHEEL, "GrowUpBtn")));
        Assert.Equal(6, Saved(WHEEL));
        Play.Assert(Game.Click(Cell(WHEEL, "GrowUpBtn")));
        Assert.Equal(6, Saved(WHEEL));

        Restart();
        // Quitting saves the rest, so level 7 comes back.
        Assert.Equal(7, Info(WHEEL).iLv);
        Assert.Equal(1, Info(RUI).iLv);
        Assert.NotNull(Game.Find("UIRoot/Game_Playground/Mouse_Root/Rui(Clone)"));
    }

    static int Saved(GDE_Mouse_Type _eType)
    {
        List<MouseData> list = new List<MouseData>();
        // Reads the level of _eType from the mouse list in the local save, not from the live one.
        MonoSingleton<LocalDataManager>.instance.MouseInfo_Get(ref list);
        return list.Find(x => x.type == _eType).iLv;
    }

    // price(L -> L+u) = base + C * (T(L) + ... + T(L+u-1)), T(n) = n(n+1)/2; power = Power * (1 + 0.3 * (T(L) - 1))
    [Fact]
    public void PriceAndPowerFollowTheTriangleNumbers()
    {
        OpenGrow();
        // For L = 10, T(10) = 55: the wheel's next level costs 80 + 20 * 55 = 1180, and Tui's
        // costs 1000 + 10 * 55 = 1550.
        Func<long, long> T = n => n * (n + 1) / 2;
        foreach (int iLv in new int[] { 1, 2, 10, 99 })
        {
            Info(WHEEL).iLv = iLv;
            Info(TUI).iLv = iLv;
            long lSum = 0;
            // lSum adds T(L) through T(L + 9), the ten steps of a 10-level buy.
            for (int k = 0; k < 10; ++k)
                lSum += T(iLv + k);
            Assert.Equal(80 + 20 * T(iLv), Price(WHEEL));
            Assert.Equal(80 + 20 * lSum, Price(WHEEL, 10));
            Assert.Equal(1000 + 10 * T(iLv), Price(TUI));
            Assert.Equal(1000 + 10 * lSum, Price(TUI, 10));
        }
        Info(GDE_Mouse_Type.GDE_Mouse_Hedgehog).iLv = 0;
        // A hedgehog at level 0 costs its base of 390 million for the first level.
        Assert.Equal(390e6, Price(GDE_Mouse_Type.GDE_Mouse_Hedgehog));

        Info(TUI).iLv = 1;
        Unlock(TUI);
        Money(4);
        // From 1 to 10 Tui's power becomes 10 * (1 + 0.3 * 54) = 172, and as the only mouse Tui
        // gives all of the per-second income.
        Play.Mice.OnProcessUpGrade(TUI, 9);
        Play.Talk();
        Assert.Equal(10 * (1 + 0.3 * (T(10) - 1)), Play.Value(Info(TUI).cPower));
        Assert.Equal(Play.Value(Info(TUI).cPower), Play.Value(Play.Data.Electricity_Per_Sec));
    }
}
