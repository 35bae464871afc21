using System;
using System.IO;
using UnityEngine;
using Xunit;

// A test that plays the game in a data folder of its own; the game logs what it could not do, and nothing may go wrong on the way.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Each test plays in a folder of its own, so saves written by one test are not read by the
    /// next.
    /// </summary>
    protected string m_strDir = Play.NewFolder();
    protected StringWriter m_Log = new StringWriter();
    TextWriter m_Out = Console.Out;

    protected GameTest()
    {
        // All console output goes into m_Log from here on, so Dispose can look for errors and
        // tests can look for messages such as OpenURL.
        Console.SetOut(m_Log);
    }

    public virtual void Dispose()
    {
        // The console is put back before the assert, so a failing test does not leave later output
        // captured.
        Console.SetOut(m_Out);
        Assert.DoesNotContain("Error: ", Logged());
    }

    protected virtual string Logged()
    {
        return m_Log.ToString();
    }

    // into the game, the first day's reward taken
    protected void Enter()
    {
        Play.Enter(m_strDir);
        Play.Assert(Game.Click("UIRoot/PopUp/Daily(Clone)/btnNo"));
    }

    // quits, changes the saves with _change if given, and starts again on them (the title not yet touched)
    protected void Restart(Action _change = null)
    {
        Game.Quit();
        if (null != _change)
        {
            _change();
            // The changed values are written out before Play.Start reads the saves again.
            PlayerPrefs.Save();
        }
        Play.Start(m_strDir);
    }

    // the same, the last save _dSeconds ago
    protected void Away(double _dSeconds)
    {
        Restart(delegate { MonoSingleton<LocalDataManager>.instance.SaveTime_Set(MonoSingleton<TimeManager>.instance.GetRealTime.AddSeconds(-_dSeconds)); });
    }
}
