// Drives the game as a player would: the start program's scenes and typed commands.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// All tests share one running game, so the assembly attribute above runs them one at a time.
/// </summary>
static class Play
{
    /// <summary>
    /// Lines run in order, and their replies are joined with newlines, so the last command's reply
    /// ends the string.
    /// </summary>
    public static string Run(params string[] lines) => string.Join("\n", lines.Select(Commands.Run));

    public static void MainGame()
    {
        Game.Start();
        // The 2 s wait covers the 1.3 s the start takes to load MainGame.
        Run("click StartButton", "wait 2");
    }

    // Touch an interaction point, press E and wait for its scene.
    public static void Enter(string point) => Run($"touch Player {point}", "wait 0.1", "press E", "wait 2.7");

    public static GameObject Obj(string name) => Commands.Find(name);
    /// <summary>
    /// Passing true includes inactive objects, so hidden screens can be checked. First() throws if
    /// none is found.
    /// </summary>
    public static GameObject Any(string name) => Engine.Named(name, true).First();
    public static T Get<T>(string name) => Obj(name).GetComponent<T>();
    public static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    /// <summary>
    /// Matches on the "_" + name suffix, e.g. "Music_0_piano" for "piano". The first match wins.
    /// </summary>
    public static AudioSource Audio(string name) => Engine.All.First(o => o.name.EndsWith("_" + name)).GetComponent<AudioSource>();
    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    public static Vector3 World(float x, float y) => Camera.main.ScreenToWorldPoint(new Vector3(x, y, 0));
}
