using UnityEngine;

/// <summary>
/// Turns the excavator's body, LBow, Arm and Hand from the states ExControlls sets, and holds the
/// bucket's sand and gravel load.
/// </summary>
public class ExcavatorControl : MonoBehaviour
{
    [Header("Basic Excvator Controlls")]
    public Transform body;
    public Transform LBow;
    public Transform Arm;
    public Transform Hand;

    public float minBody; // how much body can rotate to left
    public float maxBody; // how much body can rotate to right
    public float minLBow;
    public float maxLBow;
    public float minArm;
    public float maxArm;
    public float minHand;
    public float maxHand;

    public int StateBody; // 1 turns toward maxBody, -1 toward minBody
    public int StateLBow;
    public int StateArm;
    public int StateHand;

    [Header("Bucket Load")]
    public GameObject SandMesh;
    public GameObject gravelMesh;
    public GameObject sandEffect;

    /// <summary>
    /// Runs at the fixed physics rate, so every 0.4 degree step is per physics tick.
    /// </summary>
    void FixedUpdate()
    {
        turn(body, 1, StateBody, minBody, maxBody);
        turn(LBow, 0, StateLBow, minLBow, maxLBow);
        turn(Arm, 0, StateArm, minArm, maxArm);
        turn(Hand, 0, StateHand, minHand, maxHand);
    }

    /// <summary>
    /// Turns the part 0.4 degrees about its local axis (0 x, 1 y) toward max for state 1 and toward
    /// min for -1, as MobileCrane turns its body and bow.
    /// </summary>
    void turn(Transform part, int axis, int state, float min, float max)
    {
        Vector3 step = Vector3.zero;
        step[axis] = 0.4f;
        float angle = part.localEulerAngles[axis];
        // Maps 0..360 to -180..180 so the limits can be negative; 350 becomes -10.
        angle = (angle > 180) ? angle - 360 : angle;
        if (state == 1 && angle < max)
        {
            part.localEulerAngles += step;
        }
        if (state == -1 && angle > min)
        {
            part.localEulerAngles -= step;
        }
    }
}
