using UnityEngine;

public class WheelMover : MonoBehaviour {

	/*Beginning of Script's variable list.*/ 

	//So we get a nice little toggle box under our script in the inspector. Yay!
	[Header("Select any of rotation axis")]
	public bool X;
	public bool Y;
	public bool Z;

	//Other variables
	public float turnSpeed = 10f;
	public float direction = 1f;

	/*Beginning of Unity Functions*/

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		//Turn on/off rotation about X-Axis
		if (X)
		{
			// Rotation is per frame and not scaled by Time.deltaTime, so turn speed depends on
			// frame rate. A direction of -1 reverses it, and several axes can be combined.
			transform.Rotate(turnSpeed * direction, 0, 0);
		}

		//Turn on/off rotation about Y-Axis
		if (Y)
		{
			transform.Rotate(0, turnSpeed * direction, 0);
		}

		//Turn on/off rotation about Z-Axis
		if (Z)
		{
			transform.Rotate(0, 0, turnSpeed * direction);
		}
	}

	/*End of Class*/
}
