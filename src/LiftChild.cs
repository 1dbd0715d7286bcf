/*
 * Catches objects tagged "PlacingBody", reparents them under this transform and tweens them into a
 * fixed local pose over one second. It then swaps SwitchVehicle's placing animations off and pick
 * animations on. The two id values differ only in the y offset and in id 2 also starting
 * MissionUI.delayset.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class LiftChild : MonoBehaviour
{
  
    private SwitchVehicle sv;
    MissionUI MUI;
    int level;
    public int id = 1;
    // Start is called before the first frame update
    void Start()
    {
        // sv is found two seconds after Start, so a trigger before then would find it null.
        Invoke(nameof(Lateget), 2f);
        MUI = FindObjectOfType<MissionUI>();
        level = Preferences.Instance.Level;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (id ==1 && other.gameObject.tag == "PlacingBody")
        {
            // Parenting first makes the following local move and rotation relative to this
            // transform.
            other.transform.parent = this.transform;
            other.transform.DOLocalMove(new Vector3(0.11f, -0.26f, 0.16f),1);
            other.transform.DOLocalRotate(new Vector3(0f, 90f, 0f),1);
            sv.placingAnimation[0].SetActive(false);
            sv.placingAnimation[1].SetActive(false);
            sv.PickAnimation[0].SetActive(true);
            sv.PickAnimation[1].SetActive(true);
        }
        if (id == 2 && other.gameObject.tag == "PlacingBody")
        {
            other.transform.parent = this.transform;
            // Sits 0.06 lower than the id 1 pose.
            other.transform.DOLocalMove(new Vector3(0.11f, -0.32f, 0.16f ),1);
            other.transform.DOLocalRotate(new Vector3(0f, 90f, 0f ),1);
            sv.placingAnimation[0].SetActive(false);
            sv.placingAnimation[1].SetActive(false);
            sv.PickAnimation[0].SetActive(true);
            sv.PickAnimation[1].SetActive(true);
            StartCoroutine(MUI.delayset(5, 2, 0.5f));


        }
    }

    /// <summary>
    /// After the delay, parents this object under obj and zeroes obj's rotation. It then disables
    /// obj's BoxCollider and removes the Rigidbody from obj's parent.
    /// </summary>
    IEnumerator Late(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);

        transform.parent = obj.transform;
        obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        obj.GetComponent<BoxCollider>().enabled = false;
        Destroy(obj.transform.parent.GetComponent<Rigidbody>());
    }

    void Lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
        
    }
}
