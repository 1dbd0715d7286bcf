/*
 * Each frame while mc is assigned, reads the "CraneL&R" and "CraneU&D" ControlFreak2 axes against
 * fixed thresholds.
 */
using UnityEngine;
using ControlFreak2;
using UnityStandardAssets.CrossPlatformInput;

public class MobileCraneControlls : MonoBehaviour 
{	

	public MobileCrane mc;
	GameManager gm;

	public AudioClip clipRope;
	public AudioClip clipCrane;
	public AudioClip clipTrolly;
	AudioSource srcRope;
	AudioSource srcCrane;
	AudioSource srcTrolly;

	void Start()
	{
		gm = FindObjectOfType<GameManager> ();
	}

	void Update()
	{
		if (mc != null) {
				// Left/right uses 0.9 for the positive side but -0.5 for the negative side;
				// up/down uses ±0.9.
				if (CF2Input.GetAxis ("CraneL&R") > .9f) {
				} else if (CF2Input.GetAxis ("CraneL&R") < -.5f) {
				}
				if (CF2Input.GetAxis ("CraneU&D") > .9f) {
				
				} else if (CF2Input.GetAxis ("CraneU&D") < -.9f) {
				
				}		
		}
	}
}
