/*
 * Runs a refuel sequence. When an object named "petrolMan" enters, a wait screen shows, and 0.7
 * seconds later the free-look camera is set up, some vehicle parts are toggled and filling starts.
 * While filling, the fuel needle turns each frame and the level completes once it passes 7
 * degrees. allow and fuelallow are static, so Start resets them for each scene.
 */
using UnityEngine;

using DG.Tweening;
public class enterance1 : MonoBehaviour
{
    static bool allow = false;
    GameManager gm;
    LevelManager lm;
    SwitchVehicle sv;
    MissionUI MUI;
    static bool fuelallow;
    float needleAngle;
    // Use this for initialization
    void Start ()
    {
        gm = FindObjectOfType<GameManager>();
        lm = FindObjectOfType<LevelManager>();
        MUI = FindObjectOfType<MissionUI>();
        allow = false;
        fuelallow = false;
        Invoke("lateget", 1f);
    }
    private void Update()
    {
        print(fuelallow);
        if (fuelallow)
        {
            print("e");
            // Adds 0.3 degrees per rendered frame, so the fill speed depends on frame rate.
            gm.FuelStick.gameObject.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, gm.FuelStick.gameObject.GetComponent<RectTransform>().localEulerAngles.z + 0.3f);
            // localEulerAngles.z is read in 0 to 360; values over 180 are shifted down by 360, so
            // 350 reads as -10 and climbs toward 7.
            if (gm.FuelStick.gameObject.GetComponent<RectTransform>().localEulerAngles.z > 180)
            {
               needleAngle= gm.FuelStick.gameObject.GetComponent<RectTransform>().localEulerAngles.z - 360;
            }
            else
            {
                needleAngle= gm.FuelStick.gameObject.GetComponent<RectTransform>().localEulerAngles.z;

            }
            // The level finishes once the needle passes 7 degrees, and the needle stops there.
            if (needleAngle > 7)
            {
                fuelallow = false;
                latelevelcomplete();
            }
        }
    }
    
    void lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }

	private void OnTriggerEnter(Collider other)
	{
        // allow is set on the first entry, so later entries do not restart the sequence.
        if(other.gameObject.name =="petrolMan"  && allow== false)
        {
            allow = true;
            gm.delayPW = 1f;
            gm.pleaseWait();
            Invoke("delay", 0.7f);
        }
	}

    void delay()
    {
        // Uses sv below, which lateget only sets one second after Start.
        gm.freeLookCamera.GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().closestDistance = 8;
        gm.freeLookCamera.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_TiltMax = 90;
        gm.freeLookCamera.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_LookAngle = 105.942f;
        // Filling starts only here, once the camera and parts are set.
        fuelallow = true;
        sv.VehiclesParts[6].SetActive(false);
        sv.VehiclesParts[2].SetActive(false);
        sv.VehiclesParts[3].SetActive(true);
    }
    void latelevelcomplete()
    {
        gm.LevelComplete();
    }
}
