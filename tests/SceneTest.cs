using System;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the example's scene, fresh, with fresh PlayerPrefs.</summary>
public abstract class SceneTest
{
    /// <summary>Builds the level, runs its loading frame and presses start.</summary>
    protected static GameManager Play(int level)
    {
        OperatingScene.Build(level);
        Engine.Frame(0);
        GameManager.Instance.StartGameIsPlay();
        return GameManager.Instance;
    }

    /// <summary>Frames of 0.1 s, with which the game's timers tick each whole second.</summary>
    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 10); i++)
            Engine.Frame(0.1f);
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
