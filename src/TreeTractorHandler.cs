/*
 * Lifts a tree with a tractor's arm the first time a "tree" collider enters this trigger. A chain
 * of one-second tweens lowers the arm and closes the grippers. The chain then reparents tree1 to
 * this object and moves it into place. Finally it reopens the grippers and raises the arm. The
 * tractor's rigidbody is frozen for most of the lift and released at the end.
 */
using DG.Tweening;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class TreeTractorHandler : MonoBehaviour
{
    public GameObject arm;
    public GameObject hand;
    public GameObject hand1;
    public GameObject hand2;
    public GameObject downhand1;
    public GameObject downhand2;
    public GameObject downhand3;
    public GameObject tree1;
    public GameObject tractor;
    public GameObject tree2;
    /// <summary>
    /// Static and never reset here, so only the first tree across all instances starts a lift.
    /// Later "tree" colliders are only retagged.
    /// </summary>
    public static int pick = 1;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        print(other.tag);
        if (other.tag == "tree")
        {
            // Retagging to "Un" keeps this collider from triggering again.
            other.tag = "Un";
            if (pick == 1)
            {
                pick = 2;
                // Each step waits for the one before it: arm to 11.75°, hand to -22.6°, grippers
                // close, tree moves, grippers reopen, arm to 30°. The lift takes about 6 s in
                // total.
                arm.transform.DOLocalRotate(new Vector3(11.75f, -180f, 0), 1f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    // The tractor stays fully frozen from here until the final arm tween
                    // completes.
                    tractor.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    hand.transform.DOLocalRotate(new Vector3(-22.6f, 0f, 0), 1f).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        hand1.transform.DOLocalRotate(new Vector3(19f, hand1.transform.localEulerAngles.y, hand1.transform.localEulerAngles.z), 1f).SetEase(Ease.Linear);
                        hand2.transform.DOLocalRotate(new Vector3(19f, hand2.transform.localEulerAngles.y, hand2.transform.localEulerAngles.z), 1f).SetEase(Ease.Linear); ;
                        downhand1.transform.DOLocalRotate(new Vector3(-127.9f, downhand1.transform.localEulerAngles.y, downhand1.transform.localEulerAngles.z), 1f).SetEase(Ease.Linear);
                        downhand2.transform.DOLocalRotate(new Vector3(-127.9f, downhand2.transform.localEulerAngles.y, downhand2.transform.localEulerAngles.z), 1f).SetEase(Ease.Linear); ;
                        // The hand tweens run in parallel for 1 s. Only downhand3's completion
                        // starts the next step.
                        downhand3.transform.DOLocalRotate(new Vector3(-127.9f, downhand3.transform.localEulerAngles.y, downhand3.transform.localEulerAngles.z), 1f).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            tree1.transform.parent = null;
                            tree1.transform.SetParent(gameObject.transform);
                            // Once the tree is parented here, this target is a local offset from
                            // this object.
                            tree1.transform.DOLocalMove(new Vector3(-3.489999f, -3.475961f, -7.203013f), 1f).SetEase(Ease.Linear).OnComplete(() =>
                            {
                                hand1.transform.DOLocalRotate(new Vector3(-15.89f, hand1.transform.localEulerAngles.y, hand1.transform.localEulerAngles.z), 1f).SetEase(Ease.Linear);
                                hand2.transform.DOLocalRotate(new Vector3(-15.89f, hand2.transform.localEulerAngles.y, hand2.transform.localEulerAngles.z), 1f).SetEase(Ease.Linear); ;
                                downhand1.transform.DOLocalRotate(new Vector3(-82.23f, downhand1.transform.localEulerAngles.y, downhand1.transform.localEulerAngles.z), 1f).SetEase(Ease.Linear);
                                downhand2.transform.DOLocalRotate(new Vector3(-82.23f, downhand2.transform.localEulerAngles.y, downhand2.transform.localEulerAngles.z), 1f).SetEase(Ease.Linear); ;
                                downhand3.transform.DOLocalRotate(new Vector3(-82.23f, downhand3.transform.localEulerAngles.y, downhand3.transform.localEulerAngles.z), 1f).SetEase(Ease.Linear).OnComplete(() =>
                                {
                                    arm.transform.DOLocalRotate(new Vector3(30f, -180f, 0), 1f).SetEase(Ease.Linear).OnComplete(() =>
                                    {
                                        tractor.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                                    });
                                });
                            });
                        });
                    });
                });
            }
        }
    }
}
