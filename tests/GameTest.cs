using System;
using System.IO;
using Xunit;

// A test that plays the game in a data folder of its own; the game logs what it could not do, and nothing may go wrong on the way.
public abstract class GameTest : IDisposable
{
    protected string m_strDir = Play.NewFolder();
    protected StringWriter m_Log = new StringWriter();
    TextWriter m_Out = Console.Out;

    protected GameTest()
    {
        Console.SetOut(m_Log);
    }

    public virtual void Dispose()
    {
        Console.SetOut(m_Out);
        Assert.DoesNotContain("Error: ", Logged());
    }

    protected virtual string Logged()
    {
        return m_Log.ToString();
    }
}
