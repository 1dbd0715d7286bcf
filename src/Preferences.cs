using UnityEngine;

/// <summary>
/// The player's level and the highest unlocked level, kept in PlayerPrefs so they outlast scene
/// loads. Both start at 1.
/// </summary>
public class Preferences
{
    public static Preferences Instance = new Preferences();

    const string levelKey = "Level";
    const string levelUnlockKey = "LevelUnlock";

    /// <summary>
    /// The level being played; LoadingScene sets it from LevelUnlock.
    /// </summary>
    public int Level
    {
        get { return PlayerPrefs.GetInt(levelKey, 1); }
        set { PlayerPrefs.SetInt(levelKey, value); }
    }

    public int LevelUnlock
    {
        get { return PlayerPrefs.GetInt(levelUnlockKey, 1); }
        set { PlayerPrefs.SetInt(levelUnlockKey, value); }
    }
}
