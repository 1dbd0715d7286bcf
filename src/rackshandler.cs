/*
 * Moves each places object onto the matching picks object's world position and rotation as a chain
 * of tweens, starting each after the last finishes. A click on this object, or racksPlace, runs
 * the whole chain fast and sets the camera far clip to 50. placeItems runs a one-second-per-step
 * chain over a range. The shared stop flag ends a chain, and only Start clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
public class rackshandler : MonoBehaviour,IPointerClickHandler
{
    public GameObject[] picks, places;
    public GameObject rack;
    bool stop;
    public int animationCount;
    public int limit;
    public Camera cam;
    int level;
    SwitchVehicle sv;
    // Use this for initialization
    void Start()
    {
        stop = false;
        animationCount = 0;
        limit = places.Length;
        level = Preferences.Instance.Level;
        Invoke("lateget",1f);
    }

    void lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }
    // Update is called once per frame
    void Update()
    {



    }

    public void OnPointerClick(PointerEventData eventData)
    {
        print("enterracks");
        // 0.01 seconds per place makes the whole rack snap almost at once.
        placeAnimationspeed(0, 0.01f);
        cam.farClipPlane = 50f;
    }
    public void racksPlace()
    {
        print("enterracks");
        placeAnimationspeed(0, 0.01f);
        cam.farClipPlane = 50f;
    }
    /// <summary>
    /// Each place snaps to its pick's world rotation and position, then calls itself for the next
    /// index. Start sets limit to the number of places, so the chain stops after the last place;
    /// picks must be as long as places.
    /// </summary>
    public void placeAnimationspeed(int index, float speed)
    {
        if (stop)
            return;
        if (level != 10)
        {
            // Assigning parent keeps the world pose, so detaching and reattaching to rack leaves
            // the place where it is and makes it rack's last child; level 10 skips this.
            places[index].transform.parent = null;
            places[index].transform.parent = rack.transform;
        }
        places[index].transform.DORotate(picks[index].transform.eulerAngles, speed, RotateMode.Fast);
        places[index].transform.DOMove(picks[index].transform.position, speed).OnComplete(() => {
            animationCount++;
            // After stop is set, the call below still runs once with index equal to limit and
            // returns at the stop check before touching places.
            if (animationCount == limit)
            {
                stop = true;
            }
            placeAnimationspeed(animationCount, speed);
        });
      }

    public void placeAnimationspeedLimit(int index, float speed,int Limit)
    {
        if (stop)
            return;
        if(level!=10)
        {
            places[index].transform.parent = null;
            places[index].transform.parent = rack.transform;
        }
        // In this variant the place always ends up under VehiclesParts[8], which needs sv from
        // lateget, so the rack reparenting above is replaced straight away.
        places[index].transform.parent = sv.VehiclesParts[8].transform;
        places[index].transform.DORotate(picks[index].transform.eulerAngles, speed, RotateMode.Fast);
        places[index].transform.DOMove(picks[index].transform.position, speed).OnComplete(() => {
            index++;
            // index is the captured parameter, so the chain covers s up to Limit - 1; with s = 2
            // and Limit = 5, places 2, 3 and 4 move, one second each.
            if (index == Limit)
            {
                stop = true;
            }
            placeAnimationspeedLimit(index, speed,Limit);
        });
    }


    /// <summary>
    /// l is the exclusive end index and s the start; the Animators in that range are disabled in
    /// the same call, while the first tween is still running.
    /// </summary>
    public void placeItems(int l,int s)
    {
        placeAnimationspeedLimit(s, 1, l);
        for (int i = s; i < l; i++)
        {
            places[i].GetComponent<Animator>().enabled = false;
        }
    }
}
