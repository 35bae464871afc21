using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveStoreTests
{
    /// <summary>
    /// Looked up on each access and never kept in a field, so after Restart it names the object
    /// built by the new Begin.
    /// </summary>
    LocalDataManager Store { get { return MonoSingleton<LocalDataManager>.instance; } }

    // A fresh start: nothing saved, a new data folder.
    public SaveStoreTests()
    {
        EngineLoop.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "savestore-" + Guid.NewGuid().ToString("N"));
        // The cache is dropped after the folder changes, so later reads cannot return values held
        // from an earlier test.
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
        // These are filled beforehand, so the asserts show that reads with nothing saved leave one
        // mouse, 29 events and the options 1, 1, 0.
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
        // The raw getters give an empty string, yet a loaded CurrencyInfo still reports 0 for an
        // unsaved currency.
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

    // what no played restart reads back
    [Fact]
    public void ValuesSurviveRestart()
    {
        // The buff is written through a throwaway PlayerBuffInfo, so it can only come back if
        // UpdateBuff itself saves it. Water is never set, so it reads as done.
        new PlayerBuffInfo().UpdateBuff(EBuffType.Food, TimeManager.instance.GetRealTime.AddMinutes(10), 3f, 0f);
        Store.ShareDailyReward_Set();
        Store.StrollBastScore_Set(77);

        Restart();

        PlayerBuffInfo buff = new PlayerBuffInfo();
        buff.LoadBuffInfo();
        Assert.False(buff.IsDone(EBuffType.Food));
        Assert.True(buff.IsDone(EBuffType.Water));
        Assert.Equal(3f, buff.GetBuffInfo(EBuffType.Food).Multiple);
        Assert.False(Store.CanGetShareDailyReward());
        Assert.Equal(77, Store.StrollBastScore_Get());
    }

    // a restored backup whose values are of other types builds none of them
    [Fact]
    public void OnlyTheSavedTypesAreRead()
    {
        MemoryStream stream = new MemoryStream();
        new BinaryFormatter().Serialize(stream, new List<Version> { new Version(1, 2) });
        // The same bytes go to both keys. The mouse read throws at once, but the currency throws
        // only when GetData is called, not on load.
        Store.MouseInfo_Set(Convert.ToBase64String(stream.ToArray()));
        Store.Currency_Poo_Set(Convert.ToBase64String(stream.ToArray()));

        List<MouseData> mice = null;
        Assert.Throws<SerializationException>(() => Store.MouseInfo_Get(ref mice));
        CurrencyInfo currency = new CurrencyInfo();
        currency.LoadCurrencyInfo();
        Assert.Throws<SerializationException>(() => currency.GetData(CurrencyDataType.Poo));
    }

    /// <summary>
    /// Covers the local save store and clock outside any scene. Each test starts from a reset
    /// engine loop, a new persistent data folder and a dropped PlayerPrefs cache, then builds one
    /// object that carries TimeManager and LocalDataManager. Store looks up the LocalDataManager
    /// singleton, so Begin has to run before it is used. Restart quits and builds the managers
    /// again, so anything checked after it has to be read back from saved prefs.
    /// </summary>
    [Fact]
    public void ClockMovesWithFrames()
    {
        Assert.True(TimeManager.instance.IsDone);
        DateTime start = TimeManager.instance.GetRealTime;
        // Ninety seconds of frames must move the real time by 90 s, give or take 0.1 s.
        EngineLoop.Run(90f);
        Assert.InRange((TimeManager.instance.GetRealTime - start).TotalSeconds, 89.9, 90.1);
    }
}
