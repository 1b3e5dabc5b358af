using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine's part: registers the game's assets, loads the title scene and runs frames in
/// real time until Ctrl+C or Application.Quit.
/// </summary>
public static class Program
{
    private const double FrameSeconds = 1.0 / 60.0;

    public static void Main()
    {
        var stop = false;
        Console.CancelKeyPress += (sender, e) =>
        {
            e.Cancel = true;
            stop = true;
        };

        GameAssets.Register();
        SceneManager.LoadScene("TitleScene");

        var clock = Stopwatch.StartNew();
        var last = 0.0;
        while (!stop && !EngineHost.QuitRequested)
        {
            var wait = last + FrameSeconds - clock.Elapsed.TotalSeconds;
            if (wait > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
            var now = clock.Elapsed.TotalSeconds;
            EngineHost.Step((float)(now - last));
            last = now;
        }
    }
}
