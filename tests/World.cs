using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in's world is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
    /// <summary>
    /// What the engine's log (standard error) receives while _Action runs.
    /// </summary>
    public static string Log(Action _Action)
    {
        TextWriter before = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            _Action();
        }
        finally
        {
            Console.SetError(before);
        }
        return log.ToString();
    }

    public static void Run(int _Frames)
    {
        for (int i = 0; i < _Frames; ++i)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Runs frames until _Done holds, and returns how many it took.
    /// </summary>
    public static int RunUntil(Func<bool> _Done, int _Most = 500)
    {
        int frames = 0;
        while (!_Done())
        {
            Assert.True(++frames <= _Most, "not reached in " + _Most + " frames");
            Engine.Frame();
        }
        return frames;
    }

    public static T Get<T>(object _Object, string _Field)
    {
        return (T)_Object.GetType().GetField(_Field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(_Object);
    }

    /// <summary>
    /// In Level1: buys a tower with the toggle, drags it to (_X, 0, _Z) and places it there.
    /// </summary>
    public static Turret PlaceTower(float _X, float _Z)
    {
        Scenes.MoveMouse(_X, _Z);
        Scenes.Click("Tower");
        GameObject tower = Scenes.TowerButton.TowerToPlace;
        Run(3);
        Scenes.ClickWorld(_X, _Z);
        Engine.Frame();
        return tower.GetComponent<Turret>();
    }
}
