using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Calls LevelSelection.startDialog, then waits three seconds in a coroutine before loading the
/// MainMenu scene.
/// </summary>
public class SplashScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
        LevelSelection.startDialog();
        StartCoroutine(lateStart());
    }
    IEnumerator lateStart()
    {
        yield return new WaitForSeconds(3);
        Application.LoadLevel("MainMenu");
    }
}
