using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

public class LiftScript : MonoBehaviour
{

    public GameObject FakeFortlifter;
    LevelManager lm;
    GameManager gm;
    SwitchVehicle sv;
    SwitchControl sc;
    MissionUI MUI;
    bool liftRaised;
    bool partRaised;
    public GameObject FortLiftPart;
    // Start is called before the first frame update
    void Start()
    {
        lm = FindObjectOfType<LevelManager>();
        gm = FindObjectOfType<GameManager>();
        // sv, sc and MUI are looked up after a two-second delay, or by a trigger entering earlier.
        Invoke(nameof(Lateget),2f);
        liftRaised = false;
        partRaised = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Runs for any collider entering, with no tag check: hides parts 4 and 5, moves to the
    /// free-look camera on player vehicle 7 and opens the briefing at page 1.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        
        Debug.Log("Reached");
        if (sv == null)
        {
            Lateget();
        }
        sv.VehiclesParts[4].SetActive(false);
        sv.VehiclesParts[5].SetActive(false);
        gm.RCCcamera.SetActive(false);
        gm.freeLookCamera.SetActive(true);
        gm.freeLookCamera.GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().closestDistance = 20;
        gm.freeLookCamera.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget (lm.playervehicles[7].Vehicles[0].transform);
        lm.playervehicles[7].Vehicles[0].GetComponent<Rigidbody>().drag = 1;
        gm.lift.SetActive(true);
        MUI.currentPage = 1;
        MUI.btnOpenBriefing();
    }

    void Lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
        sc = FindObjectOfType<SwitchControl>();
        MUI = FindObjectOfType<MissionUI>();
    }
    /// <summary>
    /// Toggles between 7.75 and 0.5 local height over five seconds, flipping liftRaised each call
    /// without waiting for the tween, and plays no sound.
    /// </summary>
    public void LiftUPDown()
    {
        if (!liftRaised)
        {
            this.gameObject.transform.DOLocalMoveY(7.75f, 5f);
            liftRaised = true;
        }
        else
        {
            this.gameObject.transform.DOLocalMoveY(0.5f, 5f);
            liftRaised = false;
        }
    }
    /// <summary>
    /// LiftUp and LiftDown ignore liftRaised, so mixing them with LiftUPDown can make its next toggle
    /// move the wrong way.
    /// </summary>
    public void LiftUp()
    {
       
            this.gameObject.transform.DOLocalMoveY(7.75f, 5f);
        
        gm.LiftPlaySound();
        
    }

    public void LiftDown()
    {
       
            this.gameObject.transform.DOLocalMoveY(0.5f, 5f);
        
            gm.LiftPlaySound();
        
    }

    /// <summary>
    /// Toggles the platform part between 2.6 and 0.2244507 over two seconds; partRaised is not
    /// updated by liftPartUp or liftPartDown.
    /// </summary>
    public void LifpartUPDOWN()
    {
        if (!partRaised)
        {
            FortLiftPart.transform.DOLocalMoveY(2.6f, 2f);
            partRaised = true;
        }
        else
        {
            FortLiftPart.transform.DOLocalMoveY(0.2244507f, 2f);
            partRaised = false;
        }
    }

    public void liftPartUp()
    {
        FortLiftPart.transform.DOLocalMoveY(2.6f, 2f);
            
            gm.LiftPlaySound();
        
    }

  public void liftPartDown()
    {
        FortLiftPart.transform.DOLocalMoveY(0.2244507f, 2f);
        
            gm.LiftPlaySound();
        
    }
    
}
