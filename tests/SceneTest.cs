using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the scene that the start builds, through the start's own pointer commands.
/// </summary>
public abstract class SceneTest
{
    // Screen points of the scene's objects (see the README).
    protected const string SoulWell = "100 420", PlasmaWell = "100 300", MercuryWell = "100 180", SpawnerPoint = "220 300";
    protected const string ClockwiseRing = "520 330", CounterClockwiseRing = "700 330";

    protected SceneTest()
    {
        Time.timeScale = 1;
        Input.mousePressed = false;
        Program.Load();
    }

    protected static ShipController Ship { get { return Game.Instance.player1; } }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) { Assert.True(Program.Run(line), line); }
    }

    /// <summary>
    /// The screen point over a point of the world.
    /// </summary>
    protected static string Point(Vector3 world)
    {
        return FormattableString.Invariant($"{400 + 60 * world.x} {300 + 60 * world.y}");
    }

    protected static void Tap(Vector3 world)
    {
        Run("press " + Point(world), "release");
    }

    /// <summary>
    /// Holds each well in turn for the seconds given, taps the sphere into shape and drags it to a screen point.
    /// </summary>
    protected static ElementalSphere Sphere(string[] wells, string seconds, int taps, string dropAt)
    {
        foreach (string well in wells) { Run("press " + well, "wait " + seconds, "release"); }
        for (int i = 0; i < taps; i++) { Run("press " + SpawnerPoint, "release"); }
        Run("press " + SpawnerPoint, "move " + dropAt, "release");
        return Object.FindObjectsOfType<ElementalSphere>().Last();
    }
}
