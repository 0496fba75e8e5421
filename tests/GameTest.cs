using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the game as the example does, each test as a new launch with its own saved prefs, and
/// keeps what the game prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    readonly TextWriter console = Console.Out;
    protected StringWriter output = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsPath);
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Console.SetOut(output);
    }

    // A new launch, from the saved step if one is given.
    protected void Launch(int savedStep = -1, bool firstFrame = true)
    {
        Engine.Clear();
        if (savedStep >= 0)
        {
            File.WriteAllText(prefsPath, "{\"ints\":{\"GameFrameStep\":" + savedStep + "}}");
        }
        Scene.Load();
        if (firstFrame)
        {
            Player.Wait(Player.FrameTime);
        }
    }

    // Taps the start button and waits until play has begun.
    protected void StartPlay()
    {
        Player.Aim("start");
        Player.Tap();
        Player.Wait(3.5f);
    }

    protected string Saved
    {
        get { return File.ReadAllText(prefsPath); }
    }

    protected static GameManager Manager
    {
        get { return GameManager.Instance; }
    }

    protected static BaseGameFrame Current
    {
        get { return Manager.baseGameFrameList[Manager.curFrameIndex]; }
    }

    protected static int Lit(BaseGameFrame frame)
    {
        return frame.ballFunctionList.Count(b => b.GetComponent<Renderer>().material.color.Equals(Color.yellow));
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Engine.Clear();
        File.Delete(prefsPath);
    }
}
