using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Runs a stone pick-up sequence. When an object tagged "Pick" enters the trigger, the hand
/// rotates, the object gets physics and is destroyed two seconds later, and lateswitch hands
/// control to vehicle entry 7's car controller and camera. The manager references are found in
/// Start, but sv is set only when lateget runs 1.5 seconds later.
/// </summary>
public class stonesHandler : MonoBehaviour
{
    public GameObject Hand;
    public GameObject newPosition;

    private GameManager gm;
    private LevelManager lm;
    private SwitchVehicle sv;
    private MissionUI MUI;

    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        lm = FindObjectOfType<LevelManager>();
        MUI = FindObjectOfType<MissionUI>();
        Invoke("lateget",1.5f);        
    }
    private void lateget()
    {        
        sv = FindObjectOfType<SwitchVehicle>();
    }  

    void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        print("" + other.gameObject.tag);
        if (other.gameObject.tag == "Pick")
        {
            // Turning off this collider stops further trigger entries while the hand animation
            // plays, so the sequence starts once.
            GetComponent<BoxCollider>().enabled = false;
            Hand.transform.DOLocalRotate(new Vector3(0, 0, -90), 1).OnComplete(() =>
            {
                // Only after the hand's one-second rotation does the picked object get a collider
                // and rigidbody, so it then falls under physics.
                other.gameObject.AddComponent<BoxCollider>();
                other.gameObject.AddComponent<Rigidbody>();
                StartCoroutine(latedestroy(other.gameObject, 2));
                Invoke("lateswitch", 2);
                sv.VehiclesParts[6].SetActive(false);
            });
        }
    }
    IEnumerator latedestroy(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        DestroyImmediate(obj);
    }
    private void lateswitch()
    {
        MUI.currentPage = 1;
        MUI.btnOpenBriefing();

        gm.RCCcamera.SetActive(true);
        gm.freeLookCamera.SetActive(false);

        // Index 7 picks a player vehicle entry: element 0 has its car controller turned on and
        // becomes the camera target, while element 1 is hidden.
        lm.playervehicles[7].Vehicles[0].GetComponent<RCC_CarControllerV3>().enabled = true;
        lm.playervehicles[7].Vehicles[1].SetActive(false);
        
        StartCoroutine(lm.RCCcameraSetting(14, 8.0f, 0.0f));
        
        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.playervehicles[7].Vehicles[0]);

        sv.VehiclesParts[0].SetActive(true);
        sv.VehiclesParts[3].SetActive(true);

        StartCoroutine(lm.VehicleWeight(5500, 0.5f, lm.playervehicles[7].Vehicles[0], 0));

        for (int i = 0; i < gm.EXBtnControlls.Length; i++)
        {
            gm.EXBtnControlls[i].SetActive(false);
        }



    }

}
