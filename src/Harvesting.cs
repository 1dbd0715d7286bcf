/*
 * Counts pieces harvested when this object's trigger touches colliders tagged "Harvesting", and
 * shows progress toward total as a percentage on the GameManager's text. Each piece is counted
 * once: it is retagged, hidden and loses its BoxCollider, and particles burst two units above it.
 * When the count reaches total, completion runs once, either straight to GameManager.LevelComplete
 * or, for id 2, through a please-wait screen and LevelManager's phase-two coroutine. The other
 * helpers animate the parts in lm.farmLevelsSV[1].Levels[3].VehiclesParts. They scale and shake
 * groups of parts once per-name counters pass fixed thresholds, or after a black-screen fade that
 * swaps cameras.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Order 1 runs this script's Start after scripts left at the default order 0.
/// </summary>
[DefaultExecutionOrder(1)]
public class Harvesting : MonoBehaviour
{
    int count;

    public GameObject Particle;
    public GameObject breakPrefab;
    public ParticleSystem harvest;
    GameManager gm;
    LevelManager lm;
    /// <summary>
    /// Number of pieces that counts as 100%; with 338, each piece adds about 0.3%.
    /// </summary>
    public int total = 338;
    /// <summary>
    /// With 2, completion goes to the phase-two path; any other value calls LevelComplete directly.
    /// </summary>
    public int id = 1;
    bool nonagain;
    int count1,count2,count3,count4;
    /// <summary>
    /// Each flag lets its matching threshold act only once; levelcompleteBool does the same for
    /// completion.
    /// </summary>
    bool count1bool, count2bool, count3bool, count4bool,levelcompleteBool;
    void Start()
    {
         count = 0;
        gm = FindObjectOfType<GameManager>();
        lm = FindObjectOfType<LevelManager>();
        nonagain = false;
        count1 = 0;
        count2 = 0;
        count3 = 0;
        count4 = 0;
        count1bool = false; 
        count2bool = false;
        count3bool = false;
        count4bool = false;
        levelcompleteBool = false;
    }
    void Update()
    {
     
    }
    Vector3 pos;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Harvesting")
        {
            // Retagging first means a later overlap with the same object fails the tag check and
            // is not counted twice.
            other.gameObject.tag = "Un";
            Particle.SetActive(true);
            other.gameObject.GetComponent<MeshRenderer>().enabled = false;
            Destroy(other.gameObject.GetComponent<BoxCollider>());
            count++;
            pos = other.transform.position;
            pos.y = pos.y + 2f;
            harvest.transform.position = pos;
            harvest.Emit(100);
      // The float cast avoids integer division, which would show 0 until the last piece. For
      // example, 169 of 338 gives 50.0, shown as "50%".
      float Progress = ((float)count / total) * 100;
            // Zero duration, so the text is replaced rather than typed out.
            gm.ProgressText.DOText(((int)Progress).ToString() + "%",0.0f).SetEase(Ease.Linear);
            // count > total - 1 is the same as count >= total, so the 338th piece triggers
            // completion.
            if (count> (total-1) && !levelcompleteBool)
            {
                levelcompleteBool = true ;
                if (id == 2)
                {
                    // delayPW is assigned before pleaseWait is called.
                    gm.delayPW = 2;
                    gm.pleaseWait();
                    // The coroutine runs on this component, so it stops if this object is disabled
                    // or destroyed.
                    StartCoroutine(lm.level1phase2(0.5f));
                }
                else
                    gm.LevelComplete();
            }

        }
    }
    /// <summary>
    /// Waits in scaled time, so it stalls while Time.timeScale is 0, then sets obj active or
    /// inactive.
    /// </summary>
    public IEnumerator onOff(GameObject obj,bool Value, float time)
    {
       
        yield return new WaitForSeconds(time);
        obj.SetActive(Value);  
      
    }

    void lateloadingscreen()
    {
        Application.LoadLevel("LoadingScene");
    }

    /// <summary>
    /// Counts objects by the names 1C to 4C. Each group, once past its threshold, scales two fixed
    /// part indices to 1.2 over a second and then shakes them.
    /// </summary>
    void calohaybale(GameObject obj)
    {
        if (obj.name == "1C")
        {
            count1++;
        }
        if (obj.name == "2C")
        {
            count2++;
        }
        if (obj.name == "3C")
        {
            count3++;
        }
        if (obj.name == "4C")
        {
            count4++;
        }
        // Group 1 fires at 52 or more. The others use strict comparisons, so they fire on the
        // 76th, 75th and 79th object.
        if (count1>=52 && !count1bool)
        {
            count1bool = true;
            // Shake strength is on y only; the arguments are a one-second duration, vibrato 1,
            // randomness 1 and no snapping.
            Vector3 dir = new Vector3(0.0f, 1.7f, 0.0f);
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[8].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                lm.farmLevelsSV[1].Levels[3].VehiclesParts[8].transform.DOShakePosition(1, dir, 1, 1, false);

            });
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[10].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                lm.farmLevelsSV[1].Levels[3].VehiclesParts[10].transform.DOShakePosition(1, dir, 1, 1, false);

            });
        }
        if (count2 > 75 && !count2bool)
        {
            count2bool = true;
            Vector3 dir = new Vector3(0.0f, 1.7f, 0.0f);
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[7].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                lm.farmLevelsSV[1].Levels[3].VehiclesParts[7].transform.DOShakePosition(1, dir, 1, 1, false);

            });
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[9].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                lm.farmLevelsSV[1].Levels[3].VehiclesParts[9].transform.DOShakePosition(1, dir, 1, 1, false);

            });
        }
        if (count3 > 74 && !count3bool)
        {
            count3bool = true;
            Vector3 dir = new Vector3(0.0f, 1.7f, 0.0f);
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[6].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                lm.farmLevelsSV[1].Levels[3].VehiclesParts[6].transform.DOShakePosition(1, dir, 1, 1, false);

            });
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[3].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                lm.farmLevelsSV[1].Levels[3].VehiclesParts[3].transform.DOShakePosition(1, dir, 1, 1, false);

            });
        }
        if (count4 > 78 && !count4bool)
        {
            count4bool = true;
            Vector3 dir = new Vector3(0.0f, 1.7f, 0.0f);
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[4].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                lm.farmLevelsSV[1].Levels[3].VehiclesParts[4].transform.DOShakePosition(1, dir, 1, 1, false);

            });
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[5].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                lm.farmLevelsSV[1].Levels[3].VehiclesParts[5].transform.DOShakePosition(1, dir, 1, 1, false);

            });
        }


    }
    /// <summary>
    /// Hides the RCC button images and fades a black screen in after one second. While it is black,
    /// it switches both cameras off, shows part 11, hides part 12 and vehicle 0. It then fades back
    /// out after another second, and parts 2 to 10 scale and shake.
    /// </summary>
    void popuphaybale()
    {
        for (int i = 0; i < gm.RCCbtn.Length; i++)
        {
            gm.RCCbtn[i].GetComponent<UnityEngine.UI.Image>().enabled = false;
        }
        // A zero-duration fade snaps alpha to 0 before the screen is enabled, so it starts
        // transparent.
        gm.BlackScreen.DOFade(0f, 0);
        gm.BlackScreen.gameObject.SetActive(true);
        gm.BlackScreen.DOFade(1f, 1f).SetDelay(1).OnComplete(() =>
        {
            gm.RCCcamera.SetActive(false);
            gm.freeLookCamera.SetActive(false);
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[11].SetActive(true);
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[12].SetActive(false);
            lm.farmLevelsSV[1].Levels[3].vehicles[0].SetActive(false);
            gm.BlackScreen.DOFade(0f, 1f).SetDelay(1).OnComplete(() =>
            {
                gm.BlackScreen.gameObject.SetActive(false);
                // Covers indices 2 through 10, nine parts.
                for (int i = 2; i < 11; i++)
                {
                  
                    // A per-iteration copy; the lambda would otherwise capture the shared loop
                    // variable and see 11 when it runs.
                    int part = i;
                    Vector3 dir = new Vector3(0.0f, 1.7f, 0.0f);
                    lm.farmLevelsSV[1].Levels[3].VehiclesParts[i].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.Linear).SetDelay(1).OnComplete(() =>
                    {
                        // Each part shakes once its own scale tween finishes.
                        lm.farmLevelsSV[1].Levels[3].VehiclesParts[part].transform.DOShakePosition(1, dir, 1, 1, false);
                      

                    });
                }
            });
        });
    }
    void LateLevelComplete()
    {
        gm.LevelComplete();
    }
}
