/*
 * Each frame, turns four ControlFreak2 axes into tri-state commands on the assigned
 * ExcavatorControl. A reading above 0.9 gives one direction, below -0.9 gives the other, and
 * anything between gives 0, so partial deflection stops motion. ExBodyLR keeps its sign, while the
 * other three axes are inverted. Nothing is written while ex is null.
 */
using ControlFreak2;
using UnityEngine;

public class ExControlls : MonoBehaviour
{
    public ExcavatorControl ex;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (ex != null)
        {
            // Example: an axis value of 0.95 sets StateBody to 1, while 0.5 sets it to 0.
            if (CF2Input.GetAxis("ExBodyLR") > 0.9f)
            {
                ex.StateBody = 1;
            }
            else if (CF2Input.GetAxis("ExBodyLR") < -0.9f)
            {
                ex.StateBody = -1;
            }
            else
            {
                ex.StateBody = 0;
            }
            // Inverted mapping: pushing the axis positive beyond 0.9 sets StateLBow to -1.
            if (CF2Input.GetAxis("EXBodyU&D") > 0.9f)
            {
                ex.StateLBow = -1;
            }
            else if (CF2Input.GetAxis("EXBodyU&D") < -0.9f)
            {
                ex.StateLBow = 1;
            }
            else
            {
                ex.StateLBow = 0;
            }
            if (CF2Input.GetAxis("EXinnerBodyU&D") > 0.9f)
            {
                ex.StateArm = -1;
            }
            else if (CF2Input.GetAxis("EXinnerBodyU&D") < -0.9f)
            {
                ex.StateArm = 1;
            }
            else
            {
                ex.StateArm = 0;
            }
            if (CF2Input.GetAxis("ExInnerBodyLR") > 0.9f)
            {
                ex.StateHand = -1;
            }
            else if (CF2Input.GetAxis("ExInnerBodyLR") < -0.9f)
            {
                ex.StateHand = 1;
            }
            else
            {
                ex.StateHand = 0;
            }
        }
    }
}
