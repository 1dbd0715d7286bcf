using UnityEngine;

/// <summary>
/// The main menu's script; only the start dialog flag is kept here.
/// </summary>
public class LevelSelection : MonoBehaviour
{
    public static bool dialogDue;

    public static void startDialog()
    {
        dialogDue = true;
    }
}
