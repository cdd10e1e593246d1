using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in is one shared world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene through the example's host on a fresh saved-data file, drives it with the
/// example's commands and reads what the game printed.
/// </summary>
public abstract class Play : IDisposable
{
    private readonly StringWriter log = new StringWriter();
    private readonly TextWriter console = Console.Out;
    private Host host;

    protected Play()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PlayerPrefs.path);
    }

    protected string Log => log.ToString();

    protected void Start(string scene, bool comp = false) => host = new Host(scene, comp);

    protected void Do(string commands)
    {
        foreach (var command in commands.Split(';'))
            host.Run(command);
    }

    /// <summary>What the commands printed.</summary>
    protected string Said(string commands)
    {
        var before = log.ToString().Length;
        Do(commands);
        return log.ToString().Substring(before);
    }

    /// <summary>A finger down and up at x y, then a frame with no touch.</summary>
    protected void Tap(int x, int y) => Do($"down 9 {x} {y}; run 1; up 9; run 2");

    protected int Count(string text) => Regex.Matches(Log, Regex.Escape(text)).Count;

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static string Shows(string name) => Find(name).guiTexture.texture.name;
}
