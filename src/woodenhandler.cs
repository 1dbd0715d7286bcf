using UnityEngine;
using DG.Tweening;

/// <summary>
/// Places wooden pieces one at a time. Each entry of an object tagged "woodentrriger" moves,
/// rotates and scales the current placing object onto the matching pick transform under vehicle
/// part 4, then shows the next arrow and trigger. The arrays are indexed together by the static
/// count, so each must hold at least 12 entries.
/// </summary>
public class woodenhandler : MonoBehaviour
{
    public GameObject[] pick;
    public GameObject[] placing;
    public GameObject[] arrows;
    public GameObject[] trrigers;
    public float speed;

    private SwitchVehicle sv;
    private GameManager gm;
    private static int count = 0;

    void Start()
    {
        // Reset here because a static count would otherwise keep its value from an earlier load of
        // this scene.
        count = 0;
        gm = FindObjectOfType<GameManager>();
        Invoke("lateget",0.5f);
    }
    private void lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }
    void Update()
    {
        
    }
    
    private static TweenCallback vs;
    private void OnTriggerEnter(Collider other)
    {
        print("" + other.gameObject.tag);
        if (other.gameObject.tag == "woodentrriger")
        {            
            // The current arrow and trigger are hidden, so the trigger counts only once.
            arrows[count].SetActive(false);
            trrigers[count].SetActive(false);
                

            placing[count].AddComponent<BoxCollider>();
            placing[count].transform.parent = null;
            // After reparenting, DORotate and DOMove aim at the pick transform's world rotation
            // and position, while DOScale aims at its local scale.
            placing[count].transform.SetParent(sv.VehiclesParts[4].transform);
            placing[count].transform.DORotate(pick[count].transform.eulerAngles, speed, RotateMode.Fast);
            placing[count].transform.DOMove(pick[count].transform.position, speed, false).OnComplete(() => {                
            });
            placing[count].transform.DOScale(pick[count].transform.localScale, speed);
            count++;
            // After the twelfth piece (count 12) there is no next arrow, and LevelComplete follows
            // two seconds later through latelevelcomplete.
            if (count < 12)
            {
                arrows[count].SetActive(true);
                trrigers[count].SetActive(true);
            }


            if (count > 11)
            {
                Invoke("latelevelcomplete", 2);
                
            }
        }

    }
    private void latelevelcomplete()
    {
        gm.LevelComplete();
    }
}
