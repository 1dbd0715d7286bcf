/*
 * Plays a timed set of local moves and rotations on the obj parts. It then switches vehicle,
 * changes which objects are active, opens briefing page 1 and destroys obj[11]. sv is only found
 * one second after Start, so animation must not run before then.
 */
using UnityEngine;
using DG.Tweening;

public class animationScript : MonoBehaviour {
    public  GameObject[] obj;
    
    SwitchControl sc;
    SwitchVehicle sv;
    MissionUI MUI;
    // Use this for initialization
    void Start ()
    {
        sc = FindObjectOfType<SwitchControl>();
        MUI = FindObjectOfType<MissionUI>();
        // lateget sets sv one second later; until then sv is null.
        Invoke("lateget", 1f);
    }

    void lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }
	// Update is called once per frame
	void Update ()
    {
       
    }

    /// <summary>
    /// Two chains run side by side: obj[0], then obj[2], then obj[5], and obj[1], then obj[3]. Each
    /// step takes 3 seconds, so the final callback fires about 9 seconds after the call.
    /// </summary>
    public void animation()
    {
        sv.VehiclesParts[4].SetActive(false);
        obj[0].transform.DOLocalMoveZ(-1.8f, 3).OnComplete(() =>
        {
            obj[2].transform.DOLocalRotate(new Vector3(22.0f, 0, 0), 3).OnComplete(()=>
            {
                obj[5].transform.DOLocalRotate(new Vector3(90.000f, 0, 0), 3).SetEase(Ease.Linear).OnComplete(() =>
                {
                    // Runs once obj[5] reaches 90 degrees; obj[11] is destroyed last, after the
                    // briefing opens.
                    sc.SwitchVehicle();
                    obj[8].SetActive(false);
                    obj[9].SetActive(false);
                    obj[10].SetActive(false);
                    obj[12].SetActive(true);
                    MUI.currentPage = 1;
                    MUI.btnOpenBriefing();
                    Destroy(obj[11]);
                 }).SetEase(Ease.Linear);
                obj[6].transform.DOLocalRotate(new Vector3(6, 48, 0), 4).SetEase(Ease.Linear);

            }).SetEase(Ease.Linear);
            // obj[4] is turned twice: to -34.2 on x from second 3 here, and to -90 from second 6
            // in the second chain.
            obj[4].transform.DOLocalRotate(new Vector3(-34.2f, 0, 0), 3).SetEase(Ease.Linear);

        }).SetEase(Ease.Linear);
        obj[1].transform.DOLocalMoveZ(-1.8f, 3).OnComplete(() =>
        {
            obj[3].transform.DOLocalRotate(new Vector3(22, 0, 0), 3).OnComplete(() =>
            {
                obj[4].transform.DOLocalRotate(new Vector3(-90.000f, 0, 0), 3).SetEase(Ease.Linear);
                obj[7].transform.DOLocalRotate(new Vector3(6, -38.755f, 0.000f), 3).SetEase(Ease.Linear);

            }).SetEase(Ease.Linear);
            // obj[5] goes to 36.76 from second 3, then the first chain takes it to 90 from second
            // 6.
            obj[5].transform.DOLocalRotate(new Vector3(36.76f, 0, 0), 3).SetEase(Ease.Linear);

        }).SetEase(Ease.Linear);
    }
}
