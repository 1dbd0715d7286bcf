/*
 * Caches the SwitchControl found in the scene and the current level from Preferences, and resets
 * the shared swi flag; FixedUpdate has an empty body.
 */
using UnityEngine;
using DG.Tweening;
public class TrollyMovement : MonoBehaviour
{
    
 public GameObject trolly;
    public GameObject trollyNewPosition;
    public GameObject ArmLength;
    float x1;
    public GameObject switchcontrolls;
    public GameObject StartRope;
    public GameObject initialObj;
    float pre, cur;
    private float x = 5.53f;
    public float scaleZ, difrence;
    /// <summary>
    /// swi is static, so all instances share it and it survives scene loads; Start clears it each
    /// time.
    /// </summary>
    static bool swi = false;
    SwitchControl sc;
    int level;
    // Use this for initialization
    void Start()
    {
        swi = false;
        sc = FindObjectOfType<SwitchControl>();
        level = Preferences.Instance.Level;
    }
    void FixedUpdate()
    {

    }
}
