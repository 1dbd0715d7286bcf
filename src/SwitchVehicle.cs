/*
 * Holds the scene's vehicles and named part objects, and copies the vehicle list into
 * SwitchControl at start. SwitchControl and TreePlacementHandler tween the parts by array index.
 * FILL runs a timed concrete-filling sequence. The sequence fades the screen to black, swaps which
 * parts are visible, hands the RCC camera to a LevelManager vehicle, reopens the mission briefing
 * and fades back in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Cameras;
using DG.Tweening;
using UnityEngine.UI;


public class SwitchVehicle : MonoBehaviour
{
    public GameObject[] vehicles;
    /// <summary>
    /// Parts are addressed by fixed index from several scripts. What each slot holds depends on how
    /// the scene fills it.
    /// </summary>
    public GameObject[] VehiclesParts;
    public SwitchControl switchControlls;
    /// <summary>
    /// arm and particle are read by SwitchControl.tructorArmDown.
    /// </summary>
    public GameObject arm;
    public GameObject particle;
    public GameObject direction;
    public GameObject arrow;

    int level;
    LevelManager lm;
    GameManager gm;
    MissionUI MUI;

    public GameObject[] placingAnimation;
    public GameObject[] PickAnimation;

    public GameObject[] placingWalls;

    public GameObject[] picks;


    // Start is called before the first frame update
    void Start()
    {
        // Sizing must come before copying, because setArrayVehicles loops over SwitchControl's
        // current array length.
        switchControlls.setArrayVehiclesSize(vehicles.Length);
        switchControlls.setArrayVehicles(vehicles);
        Debug.Log("" + vehicles.Length);
        level = Preferences.Instance.Level;
        lm = FindObjectOfType<LevelManager>();
        gm = FindObjectOfType<GameManager>();
        MUI = FindObjectOfType<MissionUI>();
    }
    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator lateStart()
    {
        yield return new WaitForSeconds(0.001f);
        switchControlls.setArrayVehiclesSize(vehicles.Length);
        switchControlls.setArrayVehicles(vehicles);
        Debug.Log("late switched");
    }

    public void Level4()
    {
        if (level == 4)
        {
        }
    }


    IEnumerator LateArrow(GameObject obj, GameObject obj2, float time)
    {
        yield return new WaitForSeconds(time);
        obj.GetComponent<LookatTarget>().SetTarget(obj2.transform);
    }

    public void level8Camera()
    {
        // Zeroes the local X and Z rotation of part 5 and keeps Y.
        VehiclesParts[5].transform.localEulerAngles = new Vector3(0, VehiclesParts[5].transform.localEulerAngles.y, 0);
    }

    public void FILL()
    {
        VehiclesParts[3].SetActive(false);
        StartCoroutine(fillconcrete());
    }

    /// <summary>
    /// Timeline: at 0 s part 1 starts rising to local Y 8 over 20 s. At 1 s part 2 appears. At 2 s
    /// part 0 moves to Y 1.8 over 6 s. At about 8 s the screen fades to black over 1 s, the parts
    /// are swapped, and it fades back over 2 s.
    /// </summary>
    public IEnumerator fillconcrete()
    {
        yield return new WaitForSeconds(0f);

        VehiclesParts[1].transform.DOLocalMoveY(8f, 20f);
        yield return new WaitForSeconds(1f);
        VehiclesParts[2].SetActive(true);
        yield return new WaitForSeconds(1f);
        VehiclesParts[0].transform.DOLocalMoveY(1.8f, 6f).SetEase(Ease.Linear).OnComplete(() => {
            gm.BlackScreen.gameObject.SetActive(true);
            gm.BlackScreen.DOFade(1f, 1f).SetEase(Ease.Linear).OnComplete(() => {
                gm.BlackScreen.DOFade(0f, 2f).SetEase(Ease.Linear).OnComplete(() => {
                    gm.BlackScreen.gameObject.SetActive(false);
                });
                VehiclesParts[2].SetActive(false);
                VehiclesParts[5].SetActive(true);
                VehiclesParts[6].SetActive(true);
                // Clearing all constraints frees the first vehicle of playervehicles[2] to move.
                lm.playervehicles[2].Vehicles[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gm.freeLookCamera.SetActive(true);
                gm.RCCcamera.SetActive(true);
                gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.playervehicles[2].Vehicles[0]);
                StartCoroutine(lm.RCCcameraSetting(16f, 10f, 0f));
                MUI.currentPage = 2;
                MUI.btnOpenBriefing();
                for (int i = 0; i < gm.RCCbtn.Length; i++)
                {
                    gm.RCCbtn[i].GetComponent<Image>().enabled = true;
                }

                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(VehiclesParts[13].transform);
                // The free-look camera gets its new target and then switches off 2 s later.
                StartCoroutine(lateONoff(gm.freeLookCamera, false, 2f));


            });
        });
    }

    /// <summary>
    /// Sets obj active or inactive after the given delay in seconds.
    /// </summary>
    IEnumerator lateONoff(GameObject obj, bool value, float time)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(value);
    }
}
