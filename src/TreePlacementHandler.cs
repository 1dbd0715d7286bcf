/*
 * Loads trees onto a vehicle one at a time. Each "tree" trigger tweens the next tree from trees
 * into its slot in treesPick under part 2 of the SwitchVehicle, then destroys the current trigger
 * and enables the next one. Once twelve trees have been placed, LateSwitch fades to black,
 * activates farm level 4, and hands the RCC camera and controls to that level's first vehicle.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TreePlacementHandler : MonoBehaviour
{
    public GameObject[] trees;
    public GameObject[] treesPick;
    public GameObject[] trrigers;
    /// <summary>
    /// Static, so it is shared by every instance and reset by each Start. It indexes trees,
    /// treesPick and trrigers together.
    /// </summary>
    static int count = 0;
    bool STOP;
    SwitchVehicle sv;
    SwitchControl sc;
    LevelManager lm;
    GameManager gm;
    MissionUI MUI;
    // Start is called before the first frame update
    void Start()
    {
        count = 0;
        sc = FindObjectOfType<SwitchControl>();
        lm = FindObjectOfType<LevelManager>();
        gm = FindObjectOfType<GameManager>();
        MUI = FindObjectOfType<MissionUI>();
        // sv is assigned 2 s after Start. The tween callbacks below read its parts.
        Invoke("LateGet", 2f);
    }
    void LateGet()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }
    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "tree")
        {
            // Retagging to "Un" keeps the same collider from triggering a second time.
            STOP = true;
            other.tag = "Un";
            Debug.Log("count+" + count);
            // Snaps Y and X at once, slides Z for 0.2 s, then X for 0.2 s. The tree is then
            // reparented and eased to its treesPick pose.
            trees[count].transform.DOLocalMoveY(1.76f, 0f);
            trees[count].transform.DOLocalMoveX(-1.55f, 0f);
            trees[count].transform.DOLocalMoveZ(2.23f, .2f).OnComplete(() => {
                trees[count].transform.DOLocalMoveX(-3.53f, .2f).OnComplete(() => {

                    trees[count].transform.parent = null;
                    trees[count].transform.SetParent(sv.VehiclesParts[2].transform);
                    trees[count].transform.DOLocalMove(treesPick[count].transform.localPosition, .2f);
                    trees[count].transform.DOLocalRotate(treesPick[count].transform.localEulerAngles, .2f);
                    trees[count].transform.DOScale(treesPick[count].transform.lossyScale, .2f);
                    // count rises only at the end of the tween chain, about 0.4 s later. The code
                    // below in this method still sees the value from before the increment.
                    count += 1;
                });
            });
            // Checked before this tree's increment, so it is true only after twelve earlier trees
            // have finished.
            if (count >= 12)
            {
                Invoke("LateSwitch", 1f);
            }
            Destroy(trrigers[count]);
            if (count < 12)
            {
                trrigers[count + 1].SetActive(true);
            }
        }
    }
    void LateSwitch()
    {
        // Resets alpha to 0 before showing the screen, so the fade always starts from transparent.
        gm.BlackScreen.DOFade(0, 0f);
        gm.BlackScreen.gameObject.SetActive(true);
        gm.BlackScreen.DOFade(1f, 1f).SetEase(Ease.Linear).OnComplete(() => {
            lm.farmLevels[4].Levels[0].gameObject.SetActive(true);
            gm.RCCcamera.SetActive(true);
            gm.freeLookCamera.SetActive(false);
            gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.farmLevelsSV[4].Levels[0].vehicles[0]);
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16;
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8;
            lm.farmLevelsSV[4].Levels[0].vehicles[0].GetComponent<RCC_CarControllerV3>().enabled = true;

            // Passes 5500 and 0.2 to LevelManager.VehicleWeight for the level's first vehicle.
            StartCoroutine(lm.VehicleWeight(5500, .2f, lm.farmLevelsSV[4].Levels[0].vehicles[0], 0));
            lm.farmLevelsSV[4].Levels[0].arrow.SetActive(true);
            for (int i = 0; i < gm.RCCbtn.Length; i++)
            {
                gm.RCCbtn[i].GetComponent<Image>().enabled = true;
            }

            lm.farmLevelsSV[4].Levels[0].VehiclesParts[5].SetActive(true);
            lm.farmLevelsSV[4].Levels[0].VehiclesParts[6].SetActive(true);
            gm.BlackScreen.DOFade(0f, 1f).OnComplete(() => {
                gm.BlackScreen.gameObject.SetActive(false);
                StartCoroutine(MUI.delayset(0, 4, 1));
            });
        });
    }
}
