/*
 * Runs a one-time scene transition when a collider tagged "Player" first enters this trigger.
 * After a two-second delay, one of three transitions runs, chosen by lv. Each one fades
 * gm.BlackScreen to opaque over one second, switches level objects, vehicle parts and cameras
 * while the screen is black, then fades back out after a one-second hold. Start looks up the
 * GameManager, MissionUI and LevelManager, but SwitchVehicle only one second later in lateget, so
 * anything reading sv relies on that lookup having run. changevechicle, cameraHandler and
 * lateFreezVehicle are public and are not called from this class's own code.
 */
using DarkArtsStudios.ScreenshotCreator;
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Enterance : MonoBehaviour
{
    GameManager gm;
    MissionUI MUI;
    SwitchVehicle sv;
    public GameObject[] obj;
    LevelManager lm;
    /// <summary>
    /// Latch that lets the trigger act only once; Start resets it to false.
    /// </summary>
    bool neverEnter;
    /// <summary>
    /// Selects the transition: 1 runs late, 2 runs farm4lateswitchlevel3, 3 runs farm3level3. Any
    /// other value still sets neverEnter, so the trigger is spent with nothing scheduled.
    /// </summary>
    public int lv = 1;
    // Use this for initialization
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        MUI = FindObjectOfType<MissionUI>();
        lm = FindObjectOfType<LevelManager>();
        // Invoke finds the method by its string name, so renaming lateget without changing this
        // string leaves sv null.
        Invoke("lateget", 1f);
        neverEnter = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void cameraHandler()
    {
        // Zeroes only the z rotation of VehiclesParts[3] and keeps its x and y, which needs sv to
        // have been found already.
        sv.VehiclesParts[3].transform.localEulerAngles = new Vector3(sv.VehiclesParts[3].transform.localEulerAngles.x, sv.VehiclesParts[3].transform.localEulerAngles.y, 0f);
    }

    void lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Logs the tag of every collider that enters, including ones that are not the player.
        print(other.gameObject.tag);
        if (other.gameObject.tag == "Player" && !neverEnter)
        {
            neverEnter = true;
            if (lv == 1)
            {
                // These Invoke strings must match the private method names exactly, or nothing
                // runs after the delay.
                Invoke("late", 2f);
            }
            if (lv == 2)
            {
                Invoke("farm4lateswitchlevel3", 2f);
            }
            if (lv == 3)
            {
                Invoke("farm3level3", 2f);
            }
        }
    }

    void farm4lateswitchlevel3()
    {
        // Setting alpha to zero with a zero duration makes the fade-in start from transparent,
        // even if the screen was last left opaque.
        gm.BlackScreen.DOFade(0f, 0);
        gm.BlackScreen.gameObject.SetActive(true);
        // The swaps run in OnComplete, only once the screen is fully black, so the player never
        // sees objects pop in or out.
        gm.BlackScreen.DOFade(1, 1f).OnComplete(() =>
        {
            lm.farmLevels[3].Levels[2].gameObject.SetActive(true);
            lm.farmLevelsSV[3].Levels[2].vehicles[1].SetActive(false);
            gm.RCCcamera.SetActive(true);
            gm.freeLookCamera.SetActive(false);
            // The camera is pointed at vehicles[0] first, and that vehicle's RCC controller is
            // enabled on the next line so it can be driven.
            gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.farmLevelsSV[3].Levels[2].vehicles[0]);
            lm.farmLevelsSV[3].Levels[2].vehicles[0].GetComponent<RCC_CarControllerV3>().enabled = true;
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
            // VehicleWeight runs as a coroutine owned by this component, so it stops if this
            // GameObject is deactivated.
            StartCoroutine(lm.VehicleWeight(5500f, 0.2f, lm.farmLevelsSV[3].Levels[2].vehicles[0], 0f));
            lm.farmLevelsSV[3].Levels[2].arrow.SetActive(true);
            lm.farmLevelsSV[3].Levels[2].VehiclesParts[2].SetActive(true);
            lm.farmLevelsSV[3].Levels[2].VehiclesParts[3].SetActive(true);
            lm.farmLevelsSV[3].Levels[2].VehiclesParts[4].SetActive(false);
            lm.farmLevelsSV[3].Levels[2].VehiclesParts[6].SetActive(true);
            lm.farmLevelsSV[3].Levels[2].VehiclesParts[5].GetComponent<MeshRenderer>().enabled = false;
            lm.farmLevelsSV[3].Levels[2].VehiclesParts[5].GetComponent<BoxCollider>().enabled = false;
            // The one-second SetDelay holds the black screen. The full sequence is therefore 2 s
            // wait, 1 s fade-in, 1 s hold and 1 s fade-out.
            gm.BlackScreen.DOFade(0, 1f).SetDelay(1f).OnComplete(() =>
            {
                gm.BlackScreen.gameObject.SetActive(false);
                // The mission UI update starts only after the screen is hidden again.
                StartCoroutine(MUI.delayset(2, 3, 1f));

            });
        });
    }

    void late()
    {
        gm.BlackScreen.DOFade(0f, 0);
        gm.BlackScreen.gameObject.SetActive(true);
        // Unlike the other transitions, this one leaves the cameras alone and only swaps parts and
        // hides the on-screen RCC buttons.
        gm.BlackScreen.DOFade(1, 1f).OnComplete(() =>
       {
           sv.VehiclesParts[1].SetActive(false);
           sv.VehiclesParts[2].SetActive(true);
           sv.VehiclesParts[3].SetActive(true);
           lm.farmLevelsSV[5].Levels[1].vehicles[1].SetActive(false);
           lm.farmLevelsSV[5].Levels[1].VehiclesParts[6].GetComponent<MeshRenderer>().enabled = false;
           lm.farmLevelsSV[5].Levels[1].VehiclesParts[6].GetComponent<BoxCollider>().enabled = false;
           lm.farmLevelsSV[5].Levels[1].VehiclesParts[7].SetActive(false);
           // Hides the Image of every RCCbtn. changevechicle turns them back on.
           for (int i = 0; i < gm.RCCbtn.Length; i++)
           {
               gm.RCCbtn[i].GetComponent<UnityEngine.UI.Image>().enabled = false;
           }
           gm.BlackScreen.DOFade(0, 1f).SetDelay(1f).OnComplete(() =>
           {
               gm.BlackScreen.gameObject.SetActive(false);
             
           });
      });
    }
    public void changevechicle()
    {
        gm.BlackScreen.DOFade(0f, 0);
        gm.BlackScreen.gameObject.SetActive(true);
        gm.BlackScreen.DOFade(1, 1f).OnComplete(() =>
        {
            // Activates farm level 5, sub-level 1, and hands control of its first vehicle to the
            // RCC camera and controller.
            lm.farmLevels[5].Levels[1].gameObject.SetActive(true);
            gm.RCCcamera.SetActive(true);
            gm.freeLookCamera.SetActive(false);
            gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.farmLevelsSV[5].Levels[1].vehicles[0]);
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 10f;
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 6;
            lm.farmLevelsSV[5].Levels[1].vehicles[0].GetComponent<RCC_CarControllerV3>().enabled = true;
            StartCoroutine(lm.VehicleWeight(5500f, 0.2f, lm.farmLevelsSV[5].Levels[1].vehicles[0], 0f));
            lm.farmLevelsSV[5].Levels[1].arrow.SetActive(true);
            StartCoroutine(MUI.delayset(1, 5, 1f));
            sv.VehiclesParts[3].SetActive(false);
            gm.RCCcamera.SetActive(true);
            lm.farmLevelsSV[5].Levels[1].VehiclesParts[4].SetActive(true);
            lm.farmLevelsSV[5].Levels[1].VehiclesParts[5].SetActive(true);
            lm.farmLevelsSV[5].Levels[1].VehiclesParts[8].SetActive(true);
            for (int i = 0; i < gm.RCCbtn.Length; i++)
            {
                gm.RCCbtn[i].GetComponent<UnityEngine.UI.Image>().enabled = true;
            }


            gm.BlackScreen.DOFade(0, 1f).SetDelay(1f).OnComplete(() =>
            {
                gm.BlackScreen.gameObject.SetActive(false);

            });
        });
    }

    /// <summary>
    /// Waits time seconds, then freezes every position and rotation axis of
    /// playervehicles[level].Vehicles[1]'s Rigidbody.
    /// </summary>
    public IEnumerator lateFreezVehicle(int level, GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        lm.playervehicles[level].Vehicles[1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
    }

    void farm3level3()
    {
        gm.BlackScreen.DOFade(0f, 0);
        gm.BlackScreen.gameObject.SetActive(true);
        gm.BlackScreen.DOFade(1, 1f).OnComplete(() =>
        {
            // Same pattern as farm4lateswitchlevel3, but for farm level 2, sub-level 2, with the
            // same 16/8 camera distance and height.
            lm.farmLevels[2].Levels[2].gameObject.SetActive(true);
            gm.RCCcamera.SetActive(true);
            gm.freeLookCamera.SetActive(false);
            lm.farmLevelsSV[2].Levels[2].vehicles[0].GetComponent<RCC_CarControllerV3>().enabled = true;
            gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.farmLevelsSV[2].Levels[2].vehicles[0]);
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
            StartCoroutine(lm.VehicleWeight(5500f, 0.2f, lm.farmLevelsSV[2].Levels[2].vehicles[0], 0f));
            lm.farmLevelsSV[2].Levels[2].arrow.SetActive(true);
            lm.farmLevelsSV[2].Levels[2].VehiclesParts[1].SetActive(true);
            lm.farmLevelsSV[2].Levels[2].VehiclesParts[2].SetActive(true);
            lm.farmLevelsSV[2].Levels[2].VehiclesParts[3].SetActive(false);
            lm.farmLevelsSV[2].Levels[2].VehiclesParts[4].GetComponent<MeshRenderer>().enabled = false;
            gm.BlackScreen.DOFade(0, 1f).SetDelay(1f).OnComplete(() =>
            {
                gm.BlackScreen.gameObject.SetActive(false);
                // This part and the mission UI change are applied only after the fade-out
                // finishes.
                sv.VehiclesParts[5].SetActive(true);
                StartCoroutine(MUI.delayset(2, 2, 1f));
            });
        });
    }
}
