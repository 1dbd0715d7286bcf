/*
 * Clears the dirt patches this object touches: each one's mesh and collider are turned off and its
 * first child is shown. When sp is 1, the count drives a percent label and a fill image on
 * SwitchVehicle parts, and the level completes at the 71st patch. On level 2 Hand spins on y
 * forever.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
public class cleanroadscript : MonoBehaviour
{

    GameObject[] count;
    GameManager gm;
    int current;
    public int sp=1;
    public GameObject Hand;
    int Level,c;
    bool check;
    SwitchVehicle sv;
    float v, value;
    // Use this for initialization
    void Start ()
    {
        gm = FindObjectOfType<GameManager>();
        Level = Preferences.Instance.Level;
        // sv is set one second after Start, so a counted dirt hit before then finds it null.
        Invoke("LateGet",1f);
        if(Level ==2)
        Hand.transform.DOLocalRotate(new Vector3(0, 180, 0), 1).SetLoops(-1).SetEase(Ease.Linear);
        c = 0;
        value = 0;
    }

    void LateGet()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }
	// Update is called once per frame
	void Update ()
    {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        print("enter");
        if(other.gameObject.tag =="dirt")
        {
            other.gameObject.tag = "Un";
            other.gameObject.GetComponent<MeshRenderer>().enabled = false;
            other.gameObject.GetComponent<MeshCollider>().enabled = false;
            other.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            // When sp is not 1, dirt is still cleared but not counted.
            if(sp==1)
            {
                c++;
                // 71 is the full count: c = 71 gives 100% and fill 1, and c = 35 gives 49%.
                value = ((float)c / 71) * 100;
                sv.VehiclesParts[2].GetComponent<Text>().DOText((int)value + "%", 0.2f).SetEase(Ease.Linear);
                sv.VehiclesParts[3].GetComponent<Image>().DOFillAmount((value/100), 0.2f).SetEase(Ease.Linear);
                // c > 70 means the 71st patch completes the level.
                if (c>70)
                {
                    gm.LevelComplete();

                }

            }
         
            

        }
    }
}
