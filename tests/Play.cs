using System;
using System.IO;
using UnityEngine;

// Starts the game as the host does, in a temporary data folder with a fixed Random seed, and plays through the story lines.
static class Play
{
    public const string SUBTITLE = "UIRoot/EventSubTitle(Clone)";

    public static GameData Data { get { return GameData.GetInstance(); } }
    public static MouseManager Mice { get { return MonoSingleton<MouseManager>.instance; } }

    public static string NewFolder()
    {
        // each call gives a new empty folder, so tests never share save files.
        string strDir = Path.Combine(Path.GetTempPath(), "mouse-game-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(strDir);
        return strDir;
    }

    public static string Start(string _strDir)
    {
        // the fixed seed 7 makes random draws repeat from run to run.
        return Game.Start(_strDir, 7);
    }

    // start, touch the title, and click through the story that opens the game
    public static void Enter(string _strDir)
    {
        Start(_strDir);
        Assert(Game.Click("Intro/Start"));
        Talk();
    }

    // clicks until no subtitle is on screen: a click finishes the line, the next one moves on
    public static void Talk()
    {
        // at most 500 clicks 0.1 s apart (50 s of game time); if a subtitle is still there after
        // that, the loop just ends.
        for (int i = 0; i < 500 && null != Game.Find(SUBTITLE); ++i)
        {
            Game.Click(SUBTITLE + "/SubtitleBox");
            Game.Wait(0.1f);
        }
    }

    public static void Assert(string _strOut)
    {
        // host commands return an empty string on success and an error text otherwise, which the
        // assert then shows.
        Xunit.Assert.Equal(string.Empty, _strOut);
    }

    public static string Text(string _strPath)
    {
        return Game.Find(_strPath).GetComponent<UILabel>().text;
    }

    public static bool Active(string _strPath)
    {
        GameObject go = Game.Find(_strPath);
        // a missing object counts as inactive, as does one under an inactive parent.
        return null != go && go.activeInHierarchy;
    }

    public static double Money { get { return Value(Data.Electricity); } }

    public static ulong Currency(CurrencyDataType _eType)
    {
        return Data.CurrencyInfo.GetData(_eType);
    }

    // _iValue x 1000^_iUnit
    public static BigData Big(int _iValue, int _iUnit)
    {
        BigData data = new BigData();
        data.Add(_iValue, _iUnit);
        return data;
    }

    public static double Value(BigData _data)
    {
        double dValue = 0;
        for (int i = _data.GetData().Count - 1; i >= 0; --i)
            dValue = dValue * 1000 + _data.GetData()[i];
        return dValue;
    }
}
