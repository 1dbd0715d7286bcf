using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the GamePlay scene's shared cameras, screens and button sets, and completes levels.
/// </summary>
public class GameManager : MonoBehaviour
{
    [Header("Cameras")]
    public GameObject freeLookCamera;
    public GameObject RCCcamera;

    [Header("Screens")]
    public GameObject levelCompleteScreen;
    public GameObject pleaseWaitScreen;
    public Image BlackScreen;
    public Text ProgressText;
    public Image FuelStick;

    [Header("Buttons")]
    public GameObject[] RCCbtn;
    public GameObject[] EXBtnControlls;
    public GameObject[] CraneControlls;
    public GameObject[] towerbtns;
    public GameObject[] normalCraneBtns;
    public GameObject[] mixerBtns;

    [Header("Lift and rope")]
    public GameObject lift;
    public AudioSource liftAudio;
    public GameObject rope;

    /// <summary>
    /// Seconds the please-wait screen stays up; callers set it before pleaseWait.
    /// </summary>
    public float delayPW = 1f;
    public char FC;
    public MeshRenderer ParkRenderer;

    SwitchControl sc;
    int coinFrom;
    int coinTo;
    // Counts pleaseWait calls, so only the latest call's timer hides the screen.
    int pleaseWaitCount;

    void Start()
    {
        sc = FindObjectOfType<SwitchControl>();
    }

    /// <summary>
    /// Shows the level-complete screen and unlocks the next level, where LevelManager has one;
    /// calling it again changes nothing more.
    /// </summary>
    public void LevelComplete()
    {
        levelCompleteScreen.SetActive(true);
        int next = Preferences.Instance.Level + 1;
        if (Preferences.Instance.LevelUnlock < next && next <= FindObjectOfType<LevelManager>().Levels.Length)
        {
            Preferences.Instance.LevelUnlock = next;
        }
    }

    public void pleaseWait()
    {
        pleaseWaitCount++;
        pleaseWaitScreen.SetActive(true);
        StartCoroutine(latePleaseWaitOff(pleaseWaitCount, delayPW));
    }

    IEnumerator latePleaseWaitOff(int call, float time)
    {
        yield return new WaitForSeconds(time);
        if (call == pleaseWaitCount)
        {
            pleaseWaitScreen.SetActive(false);
        }
    }

    public void coinvalueset(int from, int to)
    {
        coinFrom = from;
        coinTo = to;
    }

    /// <summary>
    /// Counts the coin label from coinFrom to coinTo over two seconds, then completes the level;
    /// SetUpdate(true) keeps it running while timeScale is zero.
    /// </summary>
    public void coinStart()
    {
        if (sc == null)
        {
            sc = FindObjectOfType<SwitchControl>();
        }
        int value = coinFrom;
        DOTween.To(() => value, v => value = v, coinTo, 2f).SetEase(Ease.Linear).OnUpdate(() => {
            sc.coinText.text = value.ToString();
        }).OnComplete(() => {
            LevelComplete();
        }).SetUpdate(true);
    }

    public void LiftPlaySound()
    {
        liftAudio.Play();
    }

    /// <summary>
    /// The rope makes its new pieces as it extends, so the layer is set a moment later.
    /// </summary>
    public void LateRopeLayerSet()
    {
        Invoke("ropeLayerSet", 0.1f);
    }

    void ropeLayerSet()
    {
        setLayer(rope.transform, rope.layer);
    }

    void setLayer(Transform parent, int layer)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            parent.GetChild(i).gameObject.layer = layer;
            setLayer(parent.GetChild(i), layer);
        }
    }
}
