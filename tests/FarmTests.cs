/*
 * Drives the farm screen by clicking scene paths, then reads labels, active objects and the plant
 * list in the local save, so each test checks both what is shown and what is stored. Passing time
 * is staged by quitting, moving the saved plant times back and starting again; GrowTo repeats this
 * between steps. Enter hands out the poo and sprouts a test needs before the talk and the farm
 * button. Unless a test buys another pot, it works on pot 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The sunflower farm, played through the host's scene and commands: pots, planting, tending, growth, harvest, interior, push, saving.
public class FarmTests : GameTest
{
    const string FARM = "UIRoot/Game_Farm";
    const string POT = FARM + "/Pot";
    const string BOX = "UIRoot/PopUp/Box(Clone)";

    static int Count(CurrencyDataType _eType)
    {
        // Play.Currency returns a ulong; the cast lets counts be compared and summed with plain
        // ints.
        return (int)Play.Currency(_eType);
    }

    static string Label(int _iPot)
    {
        // The label under pot button _iPot, such as Plant, Buy, Water or a countdown.
        return Play.Text(FARM + "/PotMenu/Pot" + _iPot + "/lab_Main");
    }

    static string PotTexture()
    {
        // The pot texture's name without its extension, such as Pot_0 or Pot_1 for the pot costume
        // in use.
        return Path.GetFileNameWithoutExtension(Game.Find(POT).GetComponent<UITexture>().mainTexture.name);
    }

    static List<PlantData> Saved()
    {
        List<PlantData> list = new List<PlantData>();
        // Reads the plants from the local save, so checks see the stored state and not only the
        // screen.
        MonoSingleton<LocalDataManager>.instance.PlantsInfo_Get(ref list);
        return list;
    }

    // taps the pot _iTimes, then lets the step-up effect play out
    static void Tap(int _iTimes)
    {
        for (int i = 0; i < _iTimes; ++i)
            Play.Assert(Game.Click(POT));
        // The sprout test shows the step-up effect gone after this same 1.1 s wait.
        Game.Wait(1.1f);
    }

    // the bottom farm button, once ten poo have opened it
    static void ToFarm()
    {
        Play.Assert(Game.Click("UIRoot/BotButtons/farm"));
        Game.Wait(3f);
        Assert.True(Play.Active(FARM));
    }

    void Enter(int _iPoo, int _iSprout = 0)
    {
        // The poo is added before the talk and the farm button, because ToFarm expects at least
        // ten to have opened the farm.
        Enter();
        Play.Data.AddData(CurrencyDataType.Poo, _iPoo);
        Play.Data.AddData(CurrencyDataType.Sprout, _iSprout);
        Play.Talk();
        ToFarm();
    }

    // quits, is away for _dHours (the saved plants age by that much), and comes back to the farm
    void Away(double _dHours)
    {
        // the game's clock ran ahead of the wall clock with the frames; the next start reads the wall clock
        TimeSpan away = TimeSpan.FromHours(_dHours) + (MonoSingleton<TimeManager>.instance.GetRealTime - DateTime.Now);
        Restart(delegate
        {
            // Unlike the base Away, which moves the save time by seconds, this one moves both
            // plant times back by the same span, so the plant has aged by _dHours. A default time
            // means unset and is left alone.
            List<PlantData> list = Saved();
            foreach (PlantData data in list)
            {
                if (default(DateTime) != data.StartTime)
                    data.StartTime -= away;
                if (default(DateTime) != data.StepUpTime)
                    data.StepUpTime -= away;
            }
            // The changed list is written back inside the callback, and Restart then saves
            // PlayerPrefs before it starts again.
            MonoSingleton<LocalDataManager>.instance.PlantsInfo_Set(list);
        });
        // Restart stops at the title; Start enters the game again on the changed save.
        Play.Assert(Game.Click("Intro/Start"));
        ToFarm();
    }

    // a plant brought from planting to _eStep with every tap its steps need, the growth time passed while away
    void GrowTo(EPlantStep _eStep)
    {
        // Taps each step needs, water then poo, indexed by step: step 1 takes 10 + 10 and step 4
        // takes 25 + 40. Index 0 is unused because planting is the single tap before the loop. For
        // Step_5 the loop runs steps 1 to 4 and spends 100 poo.
        int[] iWater = { 0, 10, 15, 20, 25 };
        int[] iPoo = { 0, 10, 20, 30, 40 };
        Tap(1);
        for (int i = 1; i < (int)_eStep; ++i)
        {
            // From step 2 on, the plant first needs its three hours of growth, which are spent
            // away; step 1 can be tended right after planting.
            if (1 < i)
                Away(3);
            Tap(iWater[i] + iPoo[i]);
        }
        Assert.Equal(_eStep, Saved()[0].Step);
    }

    [Fact]
    public void TheFarmShowsTheOwnedPotAndOffersTheOthers()
    {
        // With ten poo, only pot 0 is owned, and it is empty. Pot 1 is for sale, pots 2 to 4 are
        // hidden, and the bottom bar offers the playground instead of the farm.
        Enter(10);

        Assert.True(Play.Active(POT + "/Step_0_NeedSeed"));
        Assert.Equal("Pot_0", PotTexture());
        Assert.True(Play.Active(FARM + "/Background/FarmBG_0(Clone)"));
        Assert.Equal("Plant", Label(0));
        Assert.Equal("Buy", Label(1));
        Assert.False(Play.Active(FARM + "/PotMenu/Pot1/img_Bubble"));
        for (int i = 2; i < 5; ++i)
            Assert.False(Play.Active(FARM + "/PotMenu/Pot" + i));
        Assert.True(Play.Active("UIRoot/BotButtons/playgrund"));
        Assert.False(Play.Active("UIRoot/BotButtons/farm"));
        Assert.False(Play.Active(FARM + "/NotiBox"));
    }

    [Fact]
    public void APotIsBoughtWithElectricity()
    {
        Enter(10);

        Play.Assert(Game.Click(FARM + "/PotMenu/Pot1"));
        // The first extra pot costs 100 in unit E. Without that much, yes turns the box into the
        // not-enough text and nothing is saved.
        Assert.Equal("Buy a new pot?", Play.Text(BOX + "/txtContents"));
        Assert.Equal("100.00E", Play.Text(BOX + "/btnYes/txtString"));
        Play.Assert(Game.Click(BOX + "/btnYes"));
        Assert.Equal(Localization.Get("NotEnoughCurrency_Explain_2"), Play.Text(BOX + "/txtContents"));
        Play.Assert(Game.Click(BOX + "/btnNo"));
        Assert.Equal("Buy", Label(1));
        Assert.False(Saved().Count > 1 && Saved()[1].HasPot);

        // Add(100, 4) puts 100 at limb 4, exactly the price, so the purchase leaves that limb
        // empty or gone.
        Play.Data.Electricity.Add(100, 4);
        string strBefore = Play.Data.GetString_Electricity();
        Play.Assert(Game.Click(FARM + "/PotMenu/Pot1"));
        Play.Assert(Game.Click(BOX + "/btnYes"));
        Assert.NotEqual(strBefore, Play.Data.GetString_Electricity());
        Assert.False(Play.Data.Electricity.GetData().Count > 4 && 0 < Play.Data.Electricity.GetData()[4]);
        Assert.Equal("Plant", Label(1));
        Assert.Equal("Buy", Label(2));
        // The new pot becomes the current one; its button is tinted while pot 0 goes back to
        // white.
        Assert.Equal(1, MonoSingleton<FarmManager>.instance.CurrentPot);
        Assert.NotEqual(Color.white, Game.Find(FARM + "/PotMenu/Pot1/img_BG").GetComponent<UISprite>().color);
        Assert.Equal(Color.white, Game.Find(FARM + "/PotMenu/Pot0/img_BG").GetComponent<UISprite>().color);
        Assert.True(Saved()[1].HasPot);

        // the third pot costs the next unit
        Play.Assert(Game.Click(FARM + "/PotMenu/Pot2"));
        // F is the unit one limb above E, so the third pot costs a thousand times the second.
        Assert.Equal("100.00F", Play.Text(BOX + "/btnYes/txtString"));
    }

    [Fact]
    public void ASproutIsPlantedOrTheShopOffered()
    {
        Enter(10);
        // Tapping the empty pot without a sprout offers the shop; yes opens it and the pot stays
        // empty.
        Play.Assert(Game.Click(POT));
        Assert.Equal(Localization.Get("NotEnoughCurrency_Explain"), Play.Text(BOX + "/txtContents"));
        Play.Assert(Game.Click(BOX + "/btnYes"));
        Game.Wait(1f);
        Assert.True(Play.Active("UIRoot/Menu/Window_Shop"));
        Assert.True(Play.Active(POT + "/Step_0_NeedSeed"));

        // With two sprouts, planting takes one and starts the step-up effect.
        Play.Data.AddData(CurrencyDataType.Sprout, 2);
        Play.Assert(Game.Click("UIRoot/BotButtons/menu_down"));
        Game.Wait(1f);
        Play.Assert(Game.Click(POT));
        Assert.Equal(1, Count(CurrencyDataType.Sprout));
        Assert.True(Play.Active(FARM + "/FarmEffect/StepUpEffectObj"));
        // taps during the effect are ignored
        Play.Assert(Game.Click(POT));
        Assert.Equal(1, Count(CurrencyDataType.Sprout));
        Game.Wait(1.1f);
        Assert.False(Play.Active(FARM + "/FarmEffect/StepUpEffectObj"));
        // Once the effect ends, the pot shows step 1, asks for water, and the save holds the step.
        Assert.True(Play.Active(POT + "/Step_1"));
        Assert.False(Play.Active(POT + "/Step_0_NeedSeed"));
        Assert.Equal("Water", Label(0));
        Assert.Equal(EPlantStep.Step_1, Saved()[0].Step);
    }

    [Fact]
    public void TheRipeFlowerGivesSeedsThenReportsTheHarvest()
    {
        // 200 poo covers the 100 that GrowTo spends, and the one sprout plants the flower. A ripe
        // flower holds 15 to 30 seeds.
        Enter(200, 1);
        GrowTo(EPlantStep.Step_5);
        Assert.Equal("Harvest", Label(0));
        int iCount = Saved()[0].HarvestCount;
        Assert.InRange(iCount, 15, 30);

        // grown over two days ago: the report keeps the days in the hours
        Away(48);
        // Each tap on the ripe flower gives one seed: after HarvestCount taps the seeds have risen
        // by that much and the flower is still at step 5.
        int iSeed = Count(CurrencyDataType.SunSeed);
        Tap(iCount);
        Assert.Equal(iSeed + iCount, Count(CurrencyDataType.SunSeed));
        Assert.True(Play.Active(POT + "/Step_5"));
        // One tap more gives nothing and opens the harvest report.
        Tap(1);
        Assert.Equal(iSeed + iCount, Count(CurrencyDataType.SunSeed));
        string strReport = Play.Text("UIRoot/PopUp/Harvest(Clone)/txtContents");
        // GrowTo spent 9 hours away over three growths, plus the 48 here, so the report shows 57
        // to 59 hours rather than days.
        Assert.Matches("^Grown in 5[7-9]:[0-5][0-9]:[0-5][0-9]\\. You harvested " + iCount + " ", strReport);
        Play.Assert(Game.Click("UIRoot/PopUp/Harvest(Clone)/btnNo"));
        // Closing the report empties the pot for a new sprout, on screen and in the save.
        Assert.True(Play.Active(POT + "/Step_0_NeedSeed"));
        Assert.Equal("Plant", Label(0));
        Assert.Equal(EPlantStep.Step_0_NeedSeed, Saved()[0].Step);

        // after a restart the next sprout starts from nothing again
        Away(0);
        Play.Data.AddData(CurrencyDataType.Sprout, 1);
        // The first tap plants and the second gives one of the ten waters; the box then shows nine
        // left, so the counts were reset.
        Tap(1);
        Tap(1);
        Assert.True(Play.Active(POT + "/Step_1"));
        Assert.Equal("x9", Play.Text(FARM + "/NotiBox/txt_Noti"));
    }

    static void Menu(string _strButton)
    {
        // Clicks a bottom-bar button and waits a second for the window to move.
        Play.Assert(Game.Click("UIRoot/BotButtons/" + _strButton));
        Game.Wait(1f);
    }

    // buys costume 1 of the farm_bg or farm_pot list with seeds and uses it
    static void BuyInterior(string _strButton)
    {
        Menu(_strButton);
        Play.Assert(Game.Click("UIRoot/Menu/Window_Interior/ShopCell(Clone)#1/img_Use"));
        Play.Assert(Game.Click("UIRoot/Menu/Window_Interior/ShopCell(Clone)#1/img_Use"));
        Assert.Equal(Localization.Get("BeInUse"), Play.Text("UIRoot/Menu/Window_Interior/ShopCell(Clone)#1/txt_Use"));
    }

    // the same from the farm, the menu opened for it and closed again
    static void Furnish(string _strButton)
    {
        Menu("menu_up");
        BuyInterior(_strButton);
        Menu("menu_down");
    }

    [Fact]
    public void TheFarmMenuOpensOnThePotList()
    {
        Enter(10);
        // 85 seeds plus the 15 a new game holds make the 100 that pot costume 1 costs, so none are
        // left.
        Play.Data.AddData(CurrencyDataType.SunSeed, 85);
        Menu("menu_up");
        // The menu opened from the farm starts on the pot list, with its first cell, costume 0,
        // already in use.
        Assert.Equal(Localization.Get("Pot"), Play.Text("UIRoot/Menu/Label"));
        Assert.Equal(Localization.Get("BeInUse"), Play.Text("UIRoot/Menu/Window_Interior/ShopCell(Clone)/txt_Use"));
        Play.Assert(Game.Click("UIRoot/Menu/Window_Interior/ShopCell(Clone)#1/img_Use"));
        Play.Assert(Game.Click("UIRoot/Menu/Window_Interior/ShopCell(Clone)#1/img_Use"));
        Assert.Equal(0, Count(CurrencyDataType.SunSeed));
        Assert.Equal("Pot_1", PotTexture());
    }

    [Fact]
    public void FarmInteriorIsBoughtForTheCurrentPot()
    {
        Enter(10);
        // 200 seeds in all pay for costume 1 of both lists at 100 each.
        Play.Data.AddData(CurrencyDataType.SunSeed, 185);
        Menu("menu_up");

        BuyInterior("farm_bg");
        Assert.Equal(100, Count(CurrencyDataType.SunSeed));
        Assert.True(Play.Active(FARM + "/Background/FarmBG_1(Clone)"));
        // A bought costume gives the current pot a buff of 100; the background costume shows as 10
        // % less growing time.
        Assert.Equal(100, MonoSingleton<FarmManager>.instance.CurrentPot_BG_Buff());
        Assert.Equal("Farm bonus: growing time -10%", Play.Text("UIRoot/Top/OtherInfo"));

        BuyInterior("farm_pot");
        Assert.Equal(0, Count(CurrencyDataType.SunSeed));
        Assert.Equal("Pot_1", PotTexture());
        Assert.Equal(100, MonoSingleton<FarmManager>.instance.CurrentPot_Pot_Buff());
        // Both costumes are stored with the plant of pot 0.
        Assert.Equal(1, Saved()[0].Costume_BG);
        Assert.Equal(1, Saved()[0].Costume_Pot);

        // the next one is refused
        Play.Assert(Game.Click("UIRoot/Menu/Window_Interior/ShopCell(Clone)#2/img_Use"));
        // Costume 2 costs 250 and no seeds are left, so the pot keeps costume 1.
        Assert.Equal(1, Saved()[0].Costume_Pot);
    }

    // a plant grown to flower in a fresh game; with _iSeeds for the 250-seed pot costume (buff 200) first; returns the seeds it will give
    int Flower(int _iSeeds)
    {
        // A new data folder for each call makes both runs start from the same empty save.
        m_strDir = Play.NewFolder();
        Enter(200, 1);
        Play.Data.AddData(CurrencyDataType.SunSeed, _iSeeds);
        Menu("menu_up");
        Menu("farm_pot");
        Play.Assert(Game.Click("UIRoot/Menu/Window_Interior/ShopCell(Clone)#2/img_Use"));
        Play.Assert(Game.Click("UIRoot/Menu/Window_Interior/ShopCell(Clone)#2/img_Use"));
        Menu("menu_down");
        // A new game holds 15 seeds and costume 2 takes exactly 250, so 15 remain either way; with
        // 0 given, the two clicks buy nothing.
        Assert.Equal(15, Count(CurrencyDataType.SunSeed));
        GrowTo(EPlantStep.Step_5);
        return Saved()[0].HarvestCount;
    }

    [Fact]
    public void ThePotBuffRaisesTheHarvest()
    {
        // the same game and the same draw, once without and once with the pot
        int iPlain = Flower(0);
        Assert.InRange(iPlain, 15, 30);
        // A pot buff of 200 adds a fifth, rounded down by the integer division: 22 seeds become
        // 26.
        Assert.Equal(iPlain + iPlain / 5, Flower(250));
    }

    [Fact]
    public void EachStepUpSchedulesThePlantReadyPush()
    {
        Enter(30, 1);
        Play.Data.OptionInfo[2] = 1;
        // Notifications collects the scheduled pushes; it is emptied so only the ones from these
        // taps count.
        LocalNotification.Notifications.Clear();
        Tap(1);
        Tap(20);
        // After planting and the 20 taps of step 1, exactly one push is scheduled, with id 1,
        // three hours ahead, which is the growth time.
        LocalNotification.Scheduled push = Assert.Single(LocalNotification.Notifications);
        Assert.Equal(1, push.id);
        Assert.Equal(3 * 3600, push.delay);
        Assert.Equal("Mouse Power Plant", push.title);
        Assert.Contains(push.message, new string[] { Localization.Get("Push_2_1"), Localization.Get("Push_2_2") });
    }

    [Fact]
    public void TheFarmIsKeptAndGrowsWhileClosed()
    {
        // Of the 30 poo, step 1 spends 10; the 20 left are checked after the restart.
        Enter(30, 1);
        Play.Data.AddData(CurrencyDataType.SunSeed, 85);
        Furnish("farm_pot");
        Tap(1);
        Tap(20);

        Away(1);
        // One hour away out of three leaves the pot at step 2 with under two hours to go. The pot
        // costume, its buff and the poo all come back from the save.
        Assert.True(Play.Active(POT + "/Step_2"));
        Assert.StartsWith("01:59:", Label(0));
        Assert.Equal("Pot_1", PotTexture());
        Assert.Equal(100, MonoSingleton<FarmManager>.instance.CurrentPot_Pot_Buff());
        Assert.Equal(20, Count(CurrencyDataType.Poo));

        Away(2);
        // Two more hours finish the growth, and the pot asks for water again.
        Assert.Equal("Water", Label(0));
    }

    [Fact]
    public void EachStepNeedsItsWaterAndPooAndTheFarmBuffShortensGrowth()
    {
        // 100 poo is exactly the 10 + 20 + 30 + 40 the four steps need, so none is left at the
        // end.
        Enter(100, 1);
        Play.Data.AddData(CurrencyDataType.SunSeed, 85);
        Furnish("farm_bg");

        // step 1 .. 4: 10/10, 15/20, 20/30, 25/40 taps more: one short and the step stays
        int[] iWater = { 10, 15, 20, 25 };
        int[] iPoo = { 10, 20, 30, 40 };
        Tap(1);
        for (int i = 0; i < 4; ++i)
        {
            // One water short still asks for water. The last water switches the label to poo, and
            // the box shows how many poo the step needs.
            Tap(iWater[i] - 1);
            Assert.Equal(Localization.Get("GiveWater"), Label(0));
            Tap(1);
            Assert.Equal(Localization.Get("GivePoo"), Label(0));
            Assert.Equal("x" + iPoo[i], Play.Text(FARM + "/NotiBox/txt_Noti"));
            Tap(iPoo[i] - 1);
            // One poo short leaves the step as it is; the last poo steps the plant up.
            Assert.True(Play.Active(POT + "/Step_" + (i + 1)));
            Tap(1);
            Assert.True(Play.Active(POT + "/Step_" + (i + 2)));
            if (i < 3)
            {
                // growth is 3 hours less 10 %: 2:42; a tap meanwhile does nothing
                Assert.StartsWith("02:41:5", Label(0));
                Tap(1);
                Assert.False(Play.Active(FARM + "/NotiBox"));
                // 2.7 hours is 2 hours 42 minutes, which is just the shortened growth, so the next
                // water can be given.
                Away(2.7);
            }
        }
        Assert.Equal(0, Count(CurrencyDataType.Poo));
    }
}
