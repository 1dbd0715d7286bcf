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

    float angle;

    /// <summary>
    /// Runs at the fixed physics rate, so every 0.4 degree step is per physics tick.
    /// </summary>
    void FixedUpdate()
    {
        #region Body Rotation
        switch (StateBody)
        {
        case 1:
            angle = body.localEulerAngles.y;
            // Maps 0..360 to -180..180 so the limits can be negative; 350 becomes -10.
            angle = (angle > 180) ? angle - 360 : angle;
            if (angle < maxBody)
            {
                body.localEulerAngles += new Vector3(0, 0.4f, 0);
            }
            break;
        case -1:
            angle = body.localEulerAngles.y;
            angle = (angle > 180) ? angle - 360 : angle;
            if (angle > minBody)
            {
                body.localEulerAngles -= new Vector3(0, 0.4f, 0);
            }
            break;
        }
        #endregion

        turnX(LBow, StateLBow, minLBow, maxLBow);
        turnX(Arm, StateArm, minArm, maxArm);
        turnX(Hand, StateHand, minHand, maxHand);
    }

    /// <summary>
    /// Same step and angle mapping as the body, on the local x axis.
    /// </summary>
    void turnX(Transform part, int state, float min, float max)
    {
        switch (state)
        {
        case 1:
            angle = part.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;
            if (angle < max)
            {
                part.localEulerAngles += new Vector3(0.4f, 0, 0);
            }
            break;
        case -1:
            angle = part.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;
            if (angle > min)
            {
                part.localEulerAngles -= new Vector3(0.4f, 0, 0);
            }
            break;
        }
    }
}
