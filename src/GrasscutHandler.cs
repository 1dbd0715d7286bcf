/*
 * Counts grass patches tagged "GrassCut" entering this trigger. Each patch is destroyed, 20
 * harvest particles are emitted and the percentage of total is written to gm.ProgressText. When
 * the count reaches total, the stop flag lets this happen only once: a please-wait is shown, and
 * half a second later level8Phase2 switches to driving. That switch enables the RCC buttons,
 * camera and sv.vehicles[1]'s controller, toggles vehicle parts and sets the mission instance to
 * 7.
 */
using ControlFreak2;
using DG.Tweening;
using ObjectPlacementAndLevitation;
using UnityEngine;
using UnityEngine.UI;

public class GrasscutHandler : MonoBehaviour
{
    public ParticleSystem harvest;
    public int total = 338;
    /// <summary>
    /// Static, so all instances share one count, and every instance's Start resets it to zero.
    /// </summary>
    static int count = 0;
    Vector3 pos;
    GameManager gm;
    LevelManager lm;
    SwitchVehicle sv;
    MissionUI MUI;
    bool stop;
    // Use this for initialization
    void Start()
    {
        count = 0;
        gm = FindObjectOfType<GameManager>();
        lm = FindObjectOfType<LevelManager>();
        MUI = FindObjectOfType<MissionUI>();
        stop = false;
        Invoke("lateget", 1f);
    }

    void lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }
    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "GrassCut")
        {
            // Retagging before Destroy keeps the patch from being counted again during the rest of
            // this frame.
            other.gameObject.tag = "Un";
            Destroy(other.gameObject);
            harvest.Emit(20);
            count++;
            // Example: with total 338, the 169th patch gives 50, shown as "50%". The zero duration
            // sets the text immediately.
            float v = (((float)count / total) * 100);
            gm.ProgressText.DOText(((int)v).ToString() + "%", 0).SetEase(Ease.Linear);



            // count > total - 1 is the same as count >= total. The stop flag blocks later hits
            // from repeating the transition.
            if (count > total - 1 && !stop)
            {
                stop = true;
                gm.delayPW = 1f;
                gm.pleaseWait();
                Invoke("level8Phase2", .5f);
            }

        }
    }

    void level8Phase2()
    {
        for (int i = 0; i < gm.RCCbtn.Length; i++)
        {
            gm.RCCbtn[i].GetComponent<UnityEngine.UI.Image>().enabled = true;
        }
        gm.freeLookCamera.SetActive(false);
        gm.RCCcamera.SetActive(true);
        // Needs sv, which lateget sets one second after Start.
        sv.vehicles[1].GetComponent<RCC_CarControllerV3>().enabled = true;
        sv.VehiclesParts[1].SetActive(false);
        sv.VehiclesParts[4].SetActive(true);
        sv.VehiclesParts[6].SetActive(true);
        sv.VehiclesParts[12].SetActive(false);
        sv.VehiclesParts[13].SetActive(false);
        sv.VehiclesParts[14].SetActive(true);
        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(sv.vehicles[1]);
        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 12f;
        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 10;
        MUI.currentInstance = 7;
        StartCoroutine(lm.lateMissionStatement(1, 0.5f));
        StartCoroutine(lm.VehicleWeight(5500f, 0.5f, sv.vehicles[1], 0f));
        sv.VehiclesParts[15].SetActive(false);
    }
}
