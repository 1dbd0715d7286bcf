using System;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class World
{
    // A fresh world with the game's scenes registered.
    public static void Fresh()
    {
        Host.Reset();
        Host.Echo = false;
        Scenes.Register();
    }

    // Loads "GamePlay" at the given level and runs past the level's 1.6 s briefing.
    public static LevelManager StartLevel(int level)
    {
        Fresh();
        Preferences.Instance.Level = level;
        Host.LoadScene("GamePlay");
        Host.Run(2f);
        return UnityEngine.Object.FindObjectOfType<LevelManager>();
    }

    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    public static void NoErrors()
    {
        Assert.Empty(Host.Errors);
    }
}
