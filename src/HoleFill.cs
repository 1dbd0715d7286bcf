/*
 * Tracks whether arm colliders named Hand, Arm or LBow are inside this trigger. FillSand acts only
 * while one is. It lowers fillSand in two stages and rescales vehicle part 3, and on level 2 the
 * second stage schedules level completion.
 */
using DG.Tweening;
using UnityEngine;

public class HoleFill : MonoBehaviour
{
   public GameObject fillSand;
   public bool areaFill;
    GameManager gm;
    SwitchVehicle sv;
    bool twoDrop;
    /// <summary>
    /// Counts overlapping arm colliders, so one leaving while another stays keeps areaFill true.
    /// </summary>
    int armsOver;
    // Start is called before the first frame update
    void Start()
    {
        areaFill = false;
        twoDrop = false;
        gm = FindObjectOfType<GameManager>();
        sv = FindObjectOfType<SwitchVehicle>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("Ennter: "+other.name);
        if (other.name == "Hand" || other.name == "Arm" || other.name == "LBow")
        {
            Debug.Log("EnnterR: " + other.name);
            armsOver++;
            areaFill = true;
        }
    }

    /// <summary>
    /// The flag clears once the last of those colliders has left; other colliders leave it as it is.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.name == "Hand" || other.name == "Arm" || other.name == "LBow")
        {
            armsOver--;
            areaFill = armsOver > 0;
        }
    }
    /// <summary>
    /// The first call moves fillSand to -0.85 and scales part 3 up to 1.5. Every later call repeats
    /// the second stage, moving to -0.56 and scaling to 0.5.
    /// </summary>
    public void FillSand()
    {
        if(areaFill)
        {
            if(!twoDrop)
            {
                fillSand.transform.DOLocalMoveY(-0.85f, 2f);
                twoDrop = true;
                sv.VehiclesParts[3].transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 2);

            }
            else
            {
                fillSand.transform.DOLocalMoveY(-0.56f, 2f);
                sv.VehiclesParts[3].transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 2);

                if (Preferences.Instance.Level == 2)
                {
                    // The three-second delay lets the two-second tweens finish first.
                    Invoke(nameof(LateLevelCompleteUP), 3f);
                }
            }
            
        }
    }
    public void LateLevelCompleteUP()
    {
        gm.LevelComplete();
    }
}
