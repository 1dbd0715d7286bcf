/*
 * Shows a coin amount chosen by level, and keeps a copy of the scene's vehicle list that it cycles
 * through, passing each new index to LevelManager. It also handles the UI toggles that lower and
 * raise a vehicle's arm or plough parts. Those toggles tween objects held by a SwitchVehicle,
 * which Start looks up 0.3 s later. Both toggles flip the same pressdown flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SwitchControl : MonoBehaviour
{
    /// <summary>
    /// Replaced by setArrayVehiclesSize and filled by setArrayVehicles, both called from
    /// SwitchVehicle.Start. Its length sets the wrap point for currentVehicle.
    /// </summary>
    public GameObject[] vehicles;
    LevelManager lm;
    /// <summary>
    /// -1 means no vehicle is chosen yet, so the first SwitchVehicle call selects index 0.
    /// </summary>
    public int currentVehicle = -1;
    public bool tructortoggle = false;
    SwitchVehicle sv;
    /// <summary>
    /// Shared toggle state: false means raised and true means lowered. tructorArmDown and
    /// plowingarmrotate both read and flip it.
    /// </summary>
    bool pressdown = false;
    bool pressup = false;
    public Sprite up;
    public Sprite down;
    public Image arm;
    public Text coinText;
    int level;
    void Start()
    {
        lm = FindObjectOfType<LevelManager>();
        currentVehicle = -1;
        tructortoggle = false;
        pressdown = false;
        pressup = false;
        level = Preferences.Instance.Level;
        // sv is found 0.3 s after Start. The arm methods dereference sv, so they depend on this
        // lookup having run.
        Invoke("lateget", 0.3f);
        // These are separate ifs, not else-ifs, so a later match overwrites an earlier one. A
        // level that none of them lists keeps the label's existing text.
        if (level == 1 || level == 2)
        {
            coinText.text = "10,000";
        }
        if (level == 3 || level == 4 || level == 30)
        {
            coinText.text = "20,000";
        }
        if (level == 5 || level == 6 || level == 7 || level == 8 || level == 9 || level == 10 || level == 11 || level == 12)
        {
            coinText.text = "19,000";
        }
        if (level == 17 || level == 16 || level == 13 || level == 14 || level == 15)
        {
            coinText.text = "25,000";
        }
        // Levels 16 and 17 also matched the block before, but this assignment comes later, so they
        // show 27,000.
        if (level == 16 || level == 17 || level == 18 || level == 19 || level == 20)
        {
            coinText.text = "27,000";
        }
        if (level == 23)
        {
            coinText.text = "7,000";
        }
        if (level == 25|| level == 24 || level == 26|| level == 27|| level == 28|| level == 29)
        {
            coinText.text = "17,000";
        }
        if (level == 21)
        {
            coinText.text = "29,000";
        }
        if (level == 22)
        {
            coinText.text = "29,000";
        }

    }
    void lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Copies by index over this array's own length, not veh's. setArrayVehiclesSize must run
    /// first, and veh must have at least that many elements.
    /// </summary>
    public void setArrayVehicles(GameObject[] veh)
    {
        for (int i = 0; i < vehicles.Length; i++)
        {
            vehicles[i] = veh[i];
        }
    }
    public void setArrayVehiclesSize(int length)
    {
        vehicles = new GameObject[length];
    }
    /// <summary>
    /// Advances the index and wraps at the end. With 3 vehicles it goes -1→0, 0→1, 1→2, then 2→0.
    /// </summary>
    public void SwitchVehicle()
    {
        if (currentVehicle == vehicles.Length - 1)
        {
            currentVehicle = 0;
        }
        else
        {
            currentVehicle++;
        }
        Debug.Log("CurrentVehicle" + currentVehicle);
        
        lm.SetVehicleSpawn(currentVehicle);
    }
    IEnumerator lateVehicleSpawn()
    {
        yield return new WaitForSeconds(1f);
    }
    /// <summary>
    /// Each call toggles the arm. Lowering tilts sv.arm to 5° on X for arms named "Water" or
    /// "seeding" and to 25° for others. Raising returns it to -15°. Every tween lasts 0.2 s and
    /// keeps the current Y and Z angles. The particle object is shown only while the arm is
    /// lowered.
    /// </summary>
    public void tructorArmDown()
    {
        if (!pressdown)
        {
            arm.sprite = down;
            // Stops the button's animation so the down sprite stays visible. It is re-enabled on
            // raise.
            arm.GetComponent<Animator>().enabled = false;
            pressdown = true;
            if (sv.arm.name == "Water" || sv.arm.name == "seeding")
            {
                // For water and seeding arms, the collider on child 0 is on only while the arm is
                // lowered. The null check skips children that have no BoxCollider.
                if (sv.arm.transform.GetChild(0).gameObject.GetComponent<BoxCollider>() != null)
                {
                    sv.arm.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = true;
                }
                sv.arm.transform.DOLocalRotate(new Vector3(5f, sv.arm.transform.localEulerAngles.y, sv.arm.transform.localEulerAngles.z), .2f).SetEase(Ease.Linear).OnComplete(() => {
                });
            }
            else
            {
                sv.arm.transform.DOLocalRotate(new Vector3(25f, sv.arm.transform.localEulerAngles.y, sv.arm.transform.localEulerAngles.z), .2f).SetEase(Ease.Linear).OnComplete(() => {
                });
            }
            sv.particle.SetActive(true);

        }
        else
        {
            arm.sprite = up;
            arm.GetComponent<Animator>().enabled = true;
            pressdown = false;
            if (sv.arm.name == "Water" || sv.arm.name == "seeding")
            {
                if (sv.arm.transform.GetChild(0).gameObject.GetComponent<BoxCollider>() != null)
                {
                    sv.arm.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = false;
                }
            }
            sv.arm.transform.DOLocalRotate(new Vector3(-15f, sv.arm.transform.localEulerAngles.y, sv.arm.transform.localEulerAngles.z), .2f).SetEase(Ease.Linear).OnComplete(() => {
                pressup = false;
            });
            sv.particle.SetActive(false);
        }
    }

    public void tructorArmUp()
    {
        pressup = true;
    }

    /// <summary>
    /// Uses the same pressdown flag as tructorArmDown, so a call to either flips the state for
    /// both. Lowering first turns parts 0 and 1 to ±272° over 1 s. Raising turns them back to
    /// ±180°. After that, parts 7 and 8 are shown or hidden and parts 3 to 6 swing out or back to
    /// 0. Part 9 is the button image.
    /// </summary>
    public void plowingarmrotate()
    {
        if (!pressdown)
        {
            pressdown = true;
            sv.VehiclesParts[9].GetComponent<Animator>().enabled = false;
            sv.VehiclesParts[9].GetComponent<Image>().sprite = down;
            sv.VehiclesParts[1].transform.DOLocalRotate(new Vector3(0, -272, 0f), 1f).SetEase(Ease.Linear);
            // The second stage starts only when part 0's tween completes, so a full toggle takes
            // about 2 s.
            sv.VehiclesParts[0].transform.DOLocalRotate(new Vector3(0f, 272f, 0f), 1f).SetEase(Ease.Linear).OnComplete(()=> {
                sv.VehiclesParts[7].SetActive(true);
                sv.VehiclesParts[8].SetActive(true);
                sv.VehiclesParts[3].transform.DOLocalRotate(new Vector3(0, 53f, 0f), 1f).SetEase(Ease.Linear);
                sv.VehiclesParts[4].transform.DOLocalRotate(new Vector3(0, 53f, 0f), 1f).SetEase(Ease.Linear);
                sv.VehiclesParts[5].transform.DOLocalRotate(new Vector3(0, 40f, 0f), 1f).SetEase(Ease.Linear);
                sv.VehiclesParts[6].transform.DOLocalRotate(new Vector3(0, 40f, 0f), 1f).SetEase(Ease.Linear);
            });
        }
        else
        {
            pressdown = false;
            sv.VehiclesParts[9].GetComponent<Animator>().enabled = true;
            sv.VehiclesParts[9].GetComponent<Image>().sprite = up;
            sv.VehiclesParts[1].transform.DOLocalRotate(new Vector3(0, -180, 0f), 1f).SetEase(Ease.Linear);
            sv.VehiclesParts[0].transform.DOLocalRotate(new Vector3(0f, 180f, 0f), 1f).SetEase(Ease.Linear).OnComplete(()=> {
                sv.VehiclesParts[7].SetActive(false);
                sv.VehiclesParts[8].SetActive(false);
                sv.VehiclesParts[3].transform.DOLocalRotate(new Vector3(0, 0, 0f), 1f).SetEase(Ease.Linear);
                sv.VehiclesParts[4].transform.DOLocalRotate(new Vector3(0, 0, 0f), 1f).SetEase(Ease.Linear);
                sv.VehiclesParts[5].transform.DOLocalRotate(new Vector3(0, 0, 0f), 1f).SetEase(Ease.Linear);
                sv.VehiclesParts[6].transform.DOLocalRotate(new Vector3(0, 0, 0f), 1f).SetEase(Ease.Linear);
            });
        }
    }

    /// <summary>
    /// Zeroes only the local Z rotation of part 0 and keeps X and Y.
    /// </summary>
    public void level7cameraControll()
    {
        sv.VehiclesParts[0].transform.localEulerAngles = new Vector3(sv.VehiclesParts[0].transform.localEulerAngles.x, sv.VehiclesParts[0].transform.localEulerAngles.y, 0);
    }

}
