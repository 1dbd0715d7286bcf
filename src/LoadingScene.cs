/*
 * Starts loading the GamePlay scene in the background with activation held back, and animates the
 * slider toward full while checking load progress. When progress reaches 0.9, the slider finishes
 * quickly and the scene is allowed to activate. Start must create the load operation before
 * calling _Loading, because _Loading reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class LoadingScene : MonoBehaviour
{
	
	public GameObject image;
	public Image load;
	public Image Image;
	public Slider S;
	public Text text;
	AsyncOperation async;
	public Image[] tyre;
	public bool start;
	public string level;
	float n;
	int value;

	// Use this for initialization
	void Start () {

        Time.timeScale = 1;
        LevelSelection.startDialog();

        Preferences.Instance.Level = Preferences.Instance.LevelUnlock;
        async = SceneManager.LoadSceneAsync("GamePlay");
        // With activation turned off, Unity's load progress stops at 0.9 until this flag becomes
        // true, which is why _Loading tests for 0.9 and not 1.
        async.allowSceneActivation = false;

        _Loading();

        ZalrefenSdk.Instance.HideBanner();
        ZalrefenSdk.Instance.ShowNative();
    }

    void Animate()
    {
        
        image.transform.DOLocalRotate(new Vector3(0, 0, 15), .5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            image.transform.DOLocalRotate(new Vector3(0, 0, -15), .5f).OnComplete(() =>
            {
                Animate();
            });
        });
    }

    public void _Loading()
	{		         		
		if (async.progress>=0.9f)
		{
            S.DOValue(1, 0.3f, false).SetEase(Ease.Linear).OnComplete(() =>
            {
                async.allowSceneActivation = true;
            }).WaitForCompletion();
        }
		else
		{
			
            // Not ready yet: tween the slider toward 1 over 15 seconds, and half a second after
            // the tween ends, check progress again.
            S.DOValue(1, 15f, false).SetEase(Ease.Linear).OnComplete(() =>
            {
                Invoke("_Loading",0.5f);
            }).WaitForCompletion();
        }


	}

	void FixedUpdate()
	{

	}

	public void OnClick(string level)
	{		
	}

}
