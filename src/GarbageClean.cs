/*
 * Tracks progress through garbage hits. Each collider tagged "Break" that enters is retagged,
 * hidden and has its first child shown. The hit count is turned into a percentage of 21, shown on
 * a text and a fill image among sv's parts. The level completes once the count passes 20.
 * Separately, the hand methods rotate Hand and enable or disable HandCollider's box collider. sv
 * is found two seconds after Start by LateGet.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GarbageClean : MonoBehaviour
{
    GameObject[] count;
    GameManager gm;
    int current;
    public GameObject Dirt, particle, Hand, HandCollider;
    public GameObject prefab;
    int Level;
    int c;
    bool check;
    SwitchVehicle sv;
    float v;
    float value;
    // Use this for initialization
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        Level = Preferences.Instance.Level;
        check = false;
        value = 0f;
        Invoke("LateGet", 2f);
        c = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Break")
        {
            // Retagging means the same object can never be counted twice.
            other.gameObject.tag = "Un";
            other.gameObject.GetComponent<MeshRenderer>().enabled = false;

            other.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            c++;
            // Example: the 7th hit gives 7/21*100 = 33.33, shown as "33%" with the fill at 0.333.
            value = (((float)c / 21) * 100f);

            // Relies on sv having been set by LateGet.
            sv.VehiclesParts[11].GetComponent<UnityEngine.UI.Text>().DOText(((int)value).ToString() + "%", 0.2f).SetEase(Ease.Linear);
            sv.VehiclesParts[12].GetComponent<UnityEngine.UI.Image>().DOFillAmount((value / 100), 0.2f).SetEase(Ease.Linear);



            // First true on the 21st hit, when progress reaches 100%.
            if (c > 20)
            {
                gm.LevelComplete();
            }

        }
    }
    void LateParticleoff()
    {
        particle.SetActive(false);
    }
    IEnumerator LateOff(GameObject Obj, bool value, float time)
    {
        yield return new WaitForSeconds(time);
        Obj.SetActive(value);
    }

    public void HandActivate()
    {
        // check records the last state this method set. HandUp and HandDown leave check unchanged.
        if (!check)
        {
            HandCollider.GetComponent<BoxCollider>().enabled = true;
            Hand.transform.DOLocalRotate(new Vector3(20f, 0f, 0f), 1f, RotateMode.Fast);
            check = true;
        }
        else
        {
            HandCollider.GetComponent<BoxCollider>().enabled = false;
            Hand.transform.DOLocalRotate(new Vector3(-35f, 0f, 0f), 1f, RotateMode.Fast);
            check = false;
        }
    }

    void LateGet()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }

    public void HandDown()
    {
        HandCollider.GetComponent<BoxCollider>().enabled = false;
        Hand.transform.DOLocalRotate(new Vector3(-35f, 0f, 0f), 1f, RotateMode.Fast);
        gm.LiftPlaySound();
    }
    public void HandUp()
    {
        HandCollider.GetComponent<BoxCollider>().enabled = true;
        Hand.transform.DOLocalRotate(new Vector3(20f, 0f, 0f), 1f, RotateMode.Fast);
        gm.LiftPlaySound();
    }
}
