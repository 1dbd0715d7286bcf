/*
 * Moves a crane rig from ControlFreak2 axes each physics step. Each named axis is truncated to an
 * int state, and each state moves one part by a fixed step within configured limits. Body yaw and
 * boom pitch turn 0.4 degrees per step, and two arm sections slide 0.05 units along local z. A
 * rope-length accumulator grows or shrinks with time and is clamped to the UltimateRope's
 * extensible length. The string fields must name axes defined in the input rig.
 */
using UnityEngine;
using ControlFreak2;

public class MobileCrane : MonoBehaviour 
{



	[Header("Basic Excvator Controlls")]
	public Transform body;
	public Transform lBow;
	public Transform arm2;
	public Transform arm3;

	public float minBody; // how much body can rotate to left
	public float maxBody; // how much body can rotate to right
	public float minLBow;
	public float maxLBow;
	public float maxArmEx; // maximum distance for arm extension
	public float minArmEx; // minimum distance, this should be 0 for default position

	public int StateBody;// for rotate left or right
	public int StateLBow;// for lowering to arm 
	public int StateRope;
	public int StateArm;// arm extend or narrow
	public GameObject rope;
	public float maxrod, minrod,currentsize;
	public Transform position;

	[Header("Sounds Settings")]
	public  AudioClip bodyClip;  
	public  AudioSource audBody; 

	float angle;
	float yAxis;
	Vector3 rodsize;
	GameObject controls;

	public string bodycontroll;
	public string LBowRotation;
	public string ropecontroll;
	public string ArmEx;

	public UltimateRope Rope;
	public float RopeExtensionSpeed;
	public float RopeShortenSpeed = 0.0f;	

	float m_fRopeExtension = 0.0f;
	Vector3 armspeed = new Vector3(0, 0, 0.05f);




	void Start()
	{

	}



	void FixedUpdate()
	{
		// Casting to int truncates toward zero, so only a fully pushed axis acts: 0.99 becomes 0,
		// and -1 stays -1.
		StateBody = (int)CF2Input.GetAxis (bodycontroll);
		StateLBow = (int)CF2Input.GetAxis (LBowRotation);
		StateRope = (int)CF2Input.GetAxis (ropecontroll);
		StateArm = (int)CF2Input.GetAxis (ArmEx);



		#region First Touch Body Rotation
		// Negating the state inverts the axis: a +1 input lands in case -1 and increases yaw
		// toward maxBody.
		switch (-StateBody) 
		{
		case -1:
			angle = body.transform.localEulerAngles.y;
			// localEulerAngles lie in 0..360; values above 180 are mapped negative so signed
			// limits work, e.g. 350 becomes -10 and compares against a minBody such as -30.
			angle = (angle > 180) ? angle - 360 : angle;
			// The step is per FixedUpdate, so at 50 physics steps per second the body turns 20
			// degrees per second.
			if(angle<maxBody)
			{ body.localEulerAngles += new Vector3(0, 0.4f, 0); }			
			
			break;

		case  1:
			angle = body.transform.localEulerAngles.y;
			angle = (angle > 180) ? angle - 360 : angle;
			if(angle>minBody)
			{		
				body.localEulerAngles -= new Vector3(0, 0.4f, 0);
			}
			break;
		}
		#endregion

		#region Second Touch Arm Rotation
		// Same signed-angle scheme as the body, applied to the boom's x rotation between minLBow
		// and maxLBow.
		switch (StateLBow) 
		{

		case  1:
			angle = lBow.transform.localEulerAngles.x;
			angle = (angle > 180) ? angle - 360 : angle;

			if(angle<maxLBow)
			{
				lBow.localEulerAngles += new Vector3(0.4f, 0, 0);
			}
			break;
		case -1:
			angle = lBow.transform.localEulerAngles.x;
			angle = (angle>180)? angle - 360:angle;

			if(angle>minLBow)
			{
				lBow.localEulerAngles -= new Vector3(0.4f, 0, 0);
			}
			break;	
		}
		#endregion

		#region Fourth Arm Extention ad narrow
		// Input +1 lowers local z, arm2 first and then arm3. Input -1 raises it in reverse order,
		// arm3 first, so the sections nest back the way they came out.
		switch (StateArm) {
		case 1:			

			// maxArmEx acts as the lowest allowed z and minArmEx as the highest. The bound is
			// checked before stepping, so z can pass it by up to 0.05, e.g. from -1.98 with a
			// bound of -2 it lands at -2.03.
			if(arm2.localPosition.z>maxArmEx)
			{
				arm2.localPosition -= armspeed;
			}
			else
			{
				if(arm3.localPosition.z>maxArmEx)
				{
					arm3.localPosition -= armspeed;
				}
			}
			break;
		case -1:

			if(arm3.localPosition.z<minArmEx)
			{
				arm3.localPosition += armspeed;
			}
			else
			{
				if(arm2.localPosition.z<minArmEx)
				{
					arm2.localPosition += armspeed;
				}
			}

			break;

		}
		#endregion




		#region Fifth Rope extension and shortening
		switch (StateRope){
		case -1:
			// Input -1 lengthens at RopeExtensionSpeed per second. Input +1 shortens at
			// RopeExtensionSpeed minus RopeShortenSpeed, which with the default of 0 is the same
			// rate.
			m_fRopeExtension += Time.deltaTime    * RopeExtensionSpeed;
			break;
		case 1:
			m_fRopeExtension -= Time.deltaTime * (RopeExtensionSpeed - RopeShortenSpeed);			
			break;
		}

		// The accumulator is clamped to 0..ExtensibleLength only when a rope is assigned. The gap
		// to the rope's current extension is passed, e.g. 2.5 wanted and 2.3 current passes 0.2.
		if (Rope!=null){
			m_fRopeExtension = Mathf.Clamp (m_fRopeExtension, 0.0f, Rope.ExtensibleLength     );
			Rope.ExtendRope (UltimateRope.ERopeExtensionMode.LinearExtensionIncrement,  m_fRopeExtension -  Rope.m_fCurrentExtension);
		}
		#endregion

	}



}
