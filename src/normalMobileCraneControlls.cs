/*
 * Each physics step reads two ControlFreak2 axes, named by bodycontroll and ArmEx. The body state
 * turns the crane body on y within minBody and maxBody. The arm state extends or retracts the
 * sections arm3 and arm2. The body turns 0.4 degrees and the arms move 0.01 units per step.
 */
using UnityEngine;
using ControlFreak2;
public class normalMobileCraneControlls : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
		
	}
	
	void FixedUpdate ()
    {
        
        // The int cast truncates toward zero, so only a fully deflected axis (exactly 1 or -1)
        // moves anything; 0.9 becomes 0.
        StateBody = (int)CF2Input.GetAxis(bodycontroll);
        StateArm = (int)CF2Input.GetAxis(ArmEx);
        //Rotation of Body
        switch (-StateBody)
        {
            case -1:
                angle = body.transform.localEulerAngles.y;
                // Maps the 0 to 360 reading to -180 to 180 so limits can be negative; 350 becomes
                // -10.
                angle = angle > 180 ? angle - 360 : angle;
                if (angle < maxBody)
                {
                    body.localEulerAngles += new Vector3(0f, 0.4f, 0f);
                }
                break;
            case 1:
                angle = body.transform.localEulerAngles.y;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle > minBody)
                {
                    body.localEulerAngles -= new Vector3(0f, 0.4f, 0f);
                }
                break;
        }
        //Body Rotation Ended
        switch (StateArm)
        {
            // Extending moves arm3 until its local y reaches minArmEx, then arm2. Retracting moves
            // arm2 down to maxArmEx first, then arm3, so the sections go back in reverse order.
            // minArmEx is the upper bound here and maxArmEx the lower.
            case 1:
                if (arm3.localPosition.y < minArmEx)
                {
                    arm3.localPosition += armspeed;

                }
                else if (arm2.localPosition.y < minArmEx)
                {
                    arm2.localPosition += armspeed;
                }
                break;
            case -1:
                if (arm2.localPosition.y > maxArmEx)
                {
                    arm2.localPosition -= armspeed;
                }
                else if (arm3.localPosition.y > maxArmEx)
                {
                    arm3.localPosition -= armspeed;
                }

                break;

        }
    }
    public Transform body;
    public Transform lBow;
    public Transform arm2;
    public Transform arm3;
    float angle;
    float yAxis;
    public float minBody;
    public float maxBody;
    public float minLBow;
    public float maxLBow;
    /// <summary>
    /// 0.01 per fixed step is 0.5 units per second at Unity's default 0.02 second fixed timestep.
    /// </summary>
    Vector3 armspeed = new Vector3(0, 0.01f, 0);
    public float maxArmEx;
    public float minArmEx;
    [Header("Sounds Settings")]
    public AudioClip bodyClip;
    public AudioSource audBody;
    public int StateBody;
    public int StateLBow;
    public int StateRope;
    public int StateArm;
    public GameObject rope;
    public float maxrod;
    public float minrod;
    public float currentsize;
    Vector3 rodsize;

    GameObject controls;
    public Transform position;
    public string bodycontroll;
    public string LBowRotation;
    public string ropecontroll;
    public string ArmEx;
    private float m_fRopeExtension;

}
