using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveStoreTests
{
    LocalDataManager Store { get { return MonoSingleton<LocalDataManager>.instance; } }

    // A fresh start: nothing saved, a new data folder.
    public SaveStoreTests()
    {
        EngineLoop.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "savestore-" + Guid.NewGuid().ToString("N"));
        PlayerPrefs.DropCache();
        Begin();
    }

    static void Begin()
    {
        GameObject go = new GameObject("Manager");
        go.AddComponent<TimeManager>();
        go.AddComponent<LocalDataManager>();
    }

    // Quit, then start again on the same PlayerPrefs file.
    static void Restart()
    {
        EngineLoop.Quit();
        EngineLoop.Reset();
        PlayerPrefs.DropCache();
        Begin();
    }

    [Fact]
    public void FirstRunDefaults()
    {
        List<MouseData> mice = new List<MouseData> { new MouseData() };
        bool[] events = new bool[29];
        int[] options = { 1, 1, 0 };
        Store.MouseInfo_Get(ref mice);
        Store.EventInfo_Get(ref events);
        Store.OptionInfo_Get(ref options);
        Assert.Single(mice);
        Assert.Equal(29, events.Length);
        Assert.Equal(new[] { 1, 1, 0 }, options);

        Assert.Equal("", Store.Currency_SunSeed_Get());
        Assert.Equal("", Store.Currency_Poo_Get());
        CurrencyInfo currency = new CurrencyInfo();
        currency.LoadCurrencyInfo();
        Assert.Equal(0UL, currency.GetData(CurrencyDataType.Sprout));
        Assert.True(Math.Abs((Store.SaveTime_Get() - DateTime.Now).TotalSeconds) < 5);
        Assert.Equal(0, Store.RemainPooCount_Get());
        Assert.NotNull(Store.FoodBuff_Get().Food);
        Assert.Equal(ELanguage.English, Store.Language_Get());
        Assert.Equal(0.5f, Store.BGMVolumeInfo_Get());
        Assert.Equal(0, Store.StrollBastScore_Get());
        Assert.True(Store.CanGetDailyReward());
        Assert.True(Store.CanGetShareDailyReward());
    }

    [Fact]
    public void ValuesSurviveRestart()
    {
        Store.MouseInfo_Set(new List<MouseData> { new MouseData { type = GDE_Mouse_Type.GDE_Mouse_Tui, iLv = 12, iCostum = 3 } });
        bool[] events = new bool[29];
        events[(int)EEvent.bowl] = true;
        Store.EventInfo_Set(events);
        CurrencyInfo currency = new CurrencyInfo();
        currency.AddData(CurrencyDataType.SunSeed, 150);
        new PlayerBuffInfo().UpdateBuff(EBuffType.Food, TimeManager.instance.GetRealTime.AddMinutes(10), 3f, 0f);
        Store.ShopEtcPurchaseInfo_Set(new List<ShopEtcData> { new ShopEtcData(1, 2) });
        Store.DailyReward_Set(false);
        Store.ShareDailyReward_Set();
        Store.StrollBastScore_Set(77);

        Restart();

        List<MouseData> mice = new List<MouseData>();
        Store.MouseInfo_Get(ref mice);
        Assert.Equal(GDE_Mouse_Type.GDE_Mouse_Tui, mice[0].type);
        Assert.Equal(12, mice[0].iLv);
        Assert.Equal(3, mice[0].iCostum);
        bool[] loaded = new bool[29];
        Store.EventInfo_Get(ref loaded);
        Assert.True(loaded[(int)EEvent.bowl]);
        Assert.False(loaded[(int)EEvent.buy_Farm]);
        currency = new CurrencyInfo();
        currency.LoadCurrencyInfo();
        Assert.Equal(150UL, currency.GetData(CurrencyDataType.SunSeed));
        PlayerBuffInfo buff = new PlayerBuffInfo();
        buff.LoadBuffInfo();
        Assert.False(buff.IsDone(EBuffType.Food));
        Assert.True(buff.IsDone(EBuffType.Water));
        Assert.Equal(3f, buff.GetBuffInfo(EBuffType.Food).Multiple);
        List<ShopEtcData> etc = new List<ShopEtcData>();
        Store.ShopEtcPurchaseInfo_Get(ref etc);
        Assert.Equal(2, etc[0].Tier);
        Assert.False(Store.CanGetDailyReward());
        Assert.False(Store.CanGetShareDailyReward());
        Assert.Equal(77, Store.StrollBastScore_Get());
    }

    [Fact]
    public void CloudCopyRoundTrip()
    {
        Store.MouseInfo_Set(new List<MouseData> { new MouseData { type = GDE_Mouse_Type.GDE_Wheel, iLv = 40 } });
        Store.CuponInfo_Set(new List<string> { "HELLO" });
        new CurrencyInfo().AddData(CurrencyDataType.Sprout, 9);
        Store.GameVersion_ForceSet("1.2.3");
        string json = new UserDataJSON().SaveJSON();

        using (System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(json))
        {
            Assert.Equal(Social.localUser.id, doc.RootElement.GetProperty("userId").GetString());
            for (LocalDataManager.Key key = LocalDataManager.Key.Key_Electricity; key <= LocalDataManager.Key.Key_IsLong; ++key)
                Assert.True(doc.RootElement.TryGetProperty(key.ToString(), out _), key.ToString());
        }

        // another device: an empty store
        EngineLoop.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "savestore-" + Guid.NewGuid().ToString("N"));
        Begin();
        Assert.Equal("", Store.Currency_Sprout_Get());

        UserDataJSON loader = new UserDataJSON();
        loader.LoadJSON(json);
        Assert.True(Math.Abs((loader.GetJSONTime() - DateTime.Now).TotalSeconds) < 5);
        loader.JSONToLocal();

        List<MouseData> mice = new List<MouseData>();
        Store.MouseInfo_Get(ref mice);
        Assert.Equal(40, mice[0].iLv);
        List<string> cupons = new List<string>();
        Store.CuponInfo_Get(ref cupons);
        Assert.Equal(new[] { "HELLO" }, cupons);
        CurrencyInfo currency = new CurrencyInfo();
        currency.LoadCurrencyInfo();
        Assert.Equal(9UL, currency.GetData(CurrencyDataType.Sprout));
        Assert.Equal("1.2.3", Store.GameVersion_Get());
    }

    [Fact]
    public void ClockMovesWithFrames()
    {
        Assert.True(TimeManager.instance.IsDone);
        DateTime start = TimeManager.instance.GetRealTime;
        EngineLoop.Run(90f);
        Assert.InRange((TimeManager.instance.GetRealTime - start).TotalSeconds, 89.9, 90.1);
    }
}
