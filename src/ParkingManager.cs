/*
 * Completes parking-based levels. ParkingTrigger components set t0..t3, and once t0 and t1 are
 * both true, Update sets inProcess and runs the branch for Preferences.Instance.Level. Each branch
 * freezes the parked vehicle's Rigidbody, then completes the level, starts a coin count, or
 * schedules a scripted sequence, and the parking renderer turns green. The public methods run
 * DOTween animations on SwitchVehicle.VehiclesParts by index and end in GameManager.LevelComplete.
 * inProcess is static, so every ParkingManager shares it, and each Start resets it. sv, MUI and BI
 * arrive two seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public class ParkingManager : MonoBehaviour {

	GameManager gm;
	SwitchVehicle sv;
	LevelManager lm;
	MissionUI MUI;
	BridgeAI BI;
    SwitchControl sc;
	int level;
	public GameObject[] particles;
	public int number = 1;
	public bool t1, t2, t3, t0,tFront,tBack;
	/// <summary>
	/// Once set, Update returns at once in every instance; only Start and the level-7 timer clear
	/// it.
	/// </summary>
	static bool inProcess = false;

	void Start()
	{
		
		gm = FindObjectOfType<GameManager> ();
		lm = FindObjectOfType<LevelManager> ();
        sc = FindObjectOfType<SwitchControl>();
		twoParking = false;
		inProcess = false;
		Invoke ("lateget", 2f);
		level = Preferences.Instance.Level;

	}

	void LateFil()
	{
		// Raises VehiclesParts[4] to local y 0.62 over six seconds, then turns off the three
		// particles and completes the level one second later; particles needs at least three
		// entries.
		sv.VehiclesParts [4].transform.DOLocalMoveY (0.62f, 6f).OnComplete(()=>{
			particles [0].SetActive (false);
            particles [1].SetActive (false);
            particles [2].SetActive (false);
            Invoke("lateLevelComplete",1f);
			return;

		});
	}

	/// <summary>
	/// Hides part 5 and starts the particles; with LateFil at 0.5 s, the level completes about 7.5
	/// seconds after this call.
	/// </summary>
	public void animationStart()
	{
		sv.VehiclesParts [5].SetActive (false);
		particles [0].SetActive (true);
        particles [1].SetActive (true);
        particles [2].SetActive (true);
        Invoke ("LateFil",0.5f);
	}

    void lateLevelComplete()
    {
        gm.LevelComplete();
    }

	/// <summary>
	/// Raises part 6 to local y 3.6 over eight seconds, hides parts 3 and 4, then completes the
	/// level seven seconds later, about 15 seconds in all.
	/// </summary>
	public void btnforwater()
	{
		sv.VehiclesParts [3].SetActive (true);
		sv.VehiclesParts [4].SetActive (true);
		sv.VehiclesParts [5].SetActive (false);
		sv.VehiclesParts [6].transform.DOLocalMoveY (3.6f, 8f).OnComplete (() => {
			sv.VehiclesParts [3].SetActive (false);
			sv.VehiclesParts [4].SetActive (false);
			Invoke ("lateLevelComplete", 7f);
			return;
		});
	}

	/// <summary>
	/// Chained tweens: parts 16 and 17 rotate for 2 s, then parts 14 and 15 rotate for 2 s. After
	/// part 14, parts 10 and 11 show while part 8 sinks to y -0.6 and parts 18 and 19 rise to 0.56
	/// over 8 s. The level then completes 2 s later, about 14 seconds in total.
	/// </summary>
	public void fillWholeConcrete(){
		sv.VehiclesParts [12].SetActive (false);
		sv.VehiclesParts [16].transform.DOLocalRotate (new Vector3 (0f, 90f, -37f), 2f).OnComplete (() => {
			sv.VehiclesParts [14].transform.DOLocalRotate (new Vector3 (0f, 0f, 115f), 2f).OnComplete (() => {
				sv.VehiclesParts [10].SetActive (true);
				sv.VehiclesParts [11].SetActive (true);
				sv.VehiclesParts [8].transform.DOLocalMoveY (-0.6f, 8f).OnComplete (() => {
					sv.VehiclesParts [10].SetActive (false);
					sv.VehiclesParts [11].SetActive (false);
					Invoke("lateLevelComplete",2f);
					return;
				});
				sv.VehiclesParts [18].transform.DOLocalMoveY (0.56f, 8f);
				sv.VehiclesParts [19].transform.DOLocalMoveY (0.56f, 8f);
				return;
			});
			sv.VehiclesParts [15].transform.DOLocalRotate (new Vector3 (0f, 0f, 115f), 2f);
			return;
		});
		sv.VehiclesParts [17].transform.DOLocalRotate (new Vector3 (0f, 90f, -37f), 2f);
	}

	private static bool twoParking;

	void Update(){

		#region LevelCompleterUsingToParking

		if(inProcess)
		{
			return;
		}


		// Needs the triggers with tNum 1 and 2 occupied at once; t2 and t3 are not read here.
		if(t0 && t1){
			inProcess = true;
			if(Preferences.Instance.Level == 1)
			{
				
				// In level 1, number picks the outcome: 1 shows the wait screen and starts
				// lm.level1phase3, while 2 completes at once.
				if (number == 1) {
					sv.vehicles[1].GetComponent<Rigidbody>().constraints =RigidbodyConstraints.FreezeAll;
					gm.delayPW = 1.8f;
					gm.pleaseWait();
					StartCoroutine(lm.level1phase3(0.5f));

				}


				if(number == 2)
				{
					inProcess = true;
					sv.vehicles[1].GetComponent<Rigidbody>().constraints =RigidbodyConstraints.FreezeAll;
					gm.LevelComplete ();
				}


			}	
			// The level checks are separate ifs, but Level holds one value, so at most one branch
			// runs; coin branches set a range and start the count.
			if(Preferences.Instance.Level == 2)
			{
				sv.vehicles[1].GetComponent<Rigidbody>().constraints =RigidbodyConstraints.FreezeAll;
				gm.coinvalueset (10000, 20000);
				gm.coinStart ();
			}
			if(Preferences.Instance.Level == 4)
			{
				sv.vehicles[0].GetComponent<Rigidbody>().constraints =RigidbodyConstraints.FreezeAll;
				// Counts the coin text from 20000 down to 19000 after a one-second wait, then
				// completes the level.
				StartCoroutine (coinreduction (19000, 20000, 1f));
			}
			if(Preferences.Instance.Level == 7)
			{
				// Level 7 hides vehicle 0, swaps parts, hides RCC button images, and completes
				// after 22 seconds, which also clears inProcess.
				sv.vehicles[0].GetComponent<Rigidbody>().constraints =RigidbodyConstraints.FreezeAll;
				gm.delayPW = 1f;
				gm.pleaseWait();
				sv.VehiclesParts[2].GetComponent<MeshRenderer>().enabled = false;
				sv.vehicles [0].SetActive (false);
				sv.VehiclesParts[3].SetActive(false);

				sv.VehiclesParts[1].SetActive(true);
				sv.VehiclesParts[5].SetActive(true);
				sv.VehiclesParts[6].SetActive(true);

				for(int i=0;i<gm.RCCbtn.Length;i++)
				{
					gm.RCCbtn[i].GetComponent<Image>().enabled = false;
				}


				StartCoroutine(CheckTimeToFinish(22f));
			}
			if(Preferences.Instance.Level == 8)
			{
				sv.vehicles[1].GetComponent<Rigidbody>().constraints =RigidbodyConstraints.FreezeAll;
				sv.VehiclesParts [7].SetActive (true);
				sv.VehiclesParts [8].SetActive (true);
				sv.VehiclesParts [9].SetActive (true);
				sv.VehiclesParts [10].SetActive (true);
				sv.VehiclesParts [11].SetActive (true);
				gm.LevelComplete ();
			}
			if(Preferences.Instance.Level == 12)
			{
				sv.vehicles[0].GetComponent<Rigidbody>().constraints =RigidbodyConstraints.FreezeAll;
				gm.coinvalueset (19000, 25000);
				gm.coinStart ();
			}
			if(Preferences.Instance.Level == 13)
			{
				sv.vehicles[0].GetComponent<Rigidbody>().constraints =RigidbodyConstraints.FreezeAll;
				gm.delayPW = 2f;
				gm.pleaseWait();
                // Level 13 runs fuel after 0.7 seconds, and level 22 runs buyhandler after one
                // second.
                Invoke ("fuel",0.7f);
			}
			if(Preferences.Instance.Level == 15)
			{
				sv.vehicles[0].GetComponent<Rigidbody>().constraints =RigidbodyConstraints.FreezeAll;
				gm.coinvalueset (25000, 27000);
				gm.coinStart ();
			}
			if(Preferences.Instance.Level == 18)
			{
				sv.vehicles[0].GetComponent<Rigidbody>().constraints =RigidbodyConstraints.FreezeAll;
				gm.LevelComplete ();
			}
			if(Preferences.Instance.Level == 20)
			{
				sv.vehicles[0].GetComponent<Rigidbody>().constraints =RigidbodyConstraints.FreezeAll;
				gm.coinvalueset (27000,29000);
				gm.coinStart();
			}
			if(Preferences.Instance.Level == 22){
				sv.vehicles[0].GetComponent<Rigidbody>().constraints =RigidbodyConstraints.FreezeAll;
				gm.delayPW = 1f;
				gm.pleaseWait();
				Invoke ("buyhandler", 1f);
			}
			if(Preferences.Instance.Level == 23)
			{
				sv.vehicles[0].GetComponent<Rigidbody>().constraints =RigidbodyConstraints.FreezeAll;
				gm.coinvalueset (7000,17000);
				gm.coinStart();
			}
			if(Preferences.Instance.Level == 29)
			{
				sv.vehicles[0].GetComponent<Rigidbody>().constraints =RigidbodyConstraints.FreezeAll;
				gm.coinvalueset (17000,20000);
				gm.coinStart();
			}
			// Runs for every level once triggered and needs a MeshRenderer here; writing
			// material.color gives this renderer its own material copy, so only this spot turns
			// green.
			gm.ParkRenderer = GetComponent<MeshRenderer>();
			gm.ParkRenderer.material.color = Color.green;
		}
		#endregion
	}

	IEnumerator CheckTimeToFinish(float time)
	{
		yield return new WaitForSeconds (time);
		gm.LevelComplete();
		inProcess = false;
	}
		

	void lateget(){
		sv = FindObjectOfType<SwitchVehicle> ();
		MUI = FindObjectOfType<MissionUI> ();
		BI = FindObjectOfType<BridgeAI> ();
	}





	void LateOpenBrief(){
		MUI.btnOpenBriefing();
	}

	public void playAnimation()
	{
		Invoke("LateFil",3);
	}

	/// <summary>
	/// Opens briefing page 1 with field 12 and swaps parts. It then switches from the RCC camera to
	/// the free-look camera aimed at vehicle 1, with tilt up to 90 and look angle 150.036.
	/// </summary>
	public void fuel()
	{
        MUI.field = 12;
		MUI.currentPage = 1;
		MUI.btnOpenBriefing ();
		sv.VehiclesParts[4].SetActive (false);
		sv.VehiclesParts[5].SetActive (false);
		sv.VehiclesParts[2].SetActive (true);
		sv.VehiclesParts[6].SetActive (true);
		sv.VehiclesParts[7].SetActive (true);
		gm.RCCcamera.SetActive (false);
		sv.vehicles [0].SetActive (false);
		gm.freeLookCamera.SetActive (true);
		gm.freeLookCamera.GetComponent<FreeLookCam> ().SetTarget (sv.vehicles [1].transform);
			gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip> ().closestDistance=3.0f;
			gm.freeLookCamera.GetComponent<FreeLookCam> ().m_TiltMax=90f;
			gm.freeLookCamera.GetComponent<FreeLookCam> ().m_LookAngle = 150.036f;
		for(int i=0; i<gm.RCCbtn.Length; i++)
		{
			gm.RCCbtn[i].GetComponent<Image>().enabled = false;
		}


	}
	/// <summary>
	/// Despite the parameter names, the tween runs from final down to start: (7000, 29000) shows
	/// 29000 falling to 7000.
	/// </summary>
	IEnumerator coinreduction(int start, int final, float time)
	{	
		yield return new WaitForSeconds (time);
		for(int i=0; i<gm.RCCbtn.Length; i++)
		{
			gm.RCCbtn[i].GetComponent<Image>().enabled = false;
		}
		// The tween writes into the captured final each update. SetUpdate(true) makes it ignore
		// Time.timeScale, so the two-second count runs even while the game is paused.
		DOTween.To (() => final, st => final = st, start, 2f).SetEase (Ease.Linear).OnUpdate (() => {
			sc.coinText.text = final.ToString ();
		}).OnComplete (() => {
			gm.LevelComplete ();
		}).SetUpdate (true);	
	}

	/// <summary>
	/// Hides part 1 and starts the count from 29000 to 7000 with no delay.
	/// </summary>
	public void buy()
	{
		sv.VehiclesParts [1].SetActive (false);
		StartCoroutine (coinreduction (7000, 29000, 0f));
	}
	/// <summary>
	/// Scripts a dialogue timeline: parts 4 and 5 alternate between "talking" and "idle" at 1.1,
	/// 4.5, 8.5, 13, 17.5 to 18 and 23.2 seconds. At 23 seconds part 7 is switched off, and part 6
	/// moves and rotates for one second before part 1 is shown. Part 8 must carry an Image
	/// component.
	/// </summary>
	public void buyhandler()
	{
		sv.VehiclesParts[2].SetActive(true);
		sv.VehiclesParts[3].SetActive(false);
		sv.VehiclesParts[7].SetActive(true);
		sv.VehiclesParts [8].GetComponent<Image> ().enabled = false;
		MUI.field = 21;
		StartCoroutine(AnimationAdd(sv.VehiclesParts[4], "talking",1.1f));
		StartCoroutine(AnimationAdd(sv.VehiclesParts[4], "idle",4.5f));
		StartCoroutine(AnimationAdd(sv.VehiclesParts[5], "talking_1",4.5f));
		StartCoroutine(AnimationAdd(sv.VehiclesParts[4], "talking",8.5f));
		StartCoroutine(AnimationAdd(sv.VehiclesParts[5], "idle",8.5f));
		StartCoroutine(AnimationAdd(sv.VehiclesParts[4], "idle",13));
		StartCoroutine(AnimationAdd(sv.VehiclesParts[5], "talking_1",13));
		StartCoroutine(AnimationAdd(sv.VehiclesParts[4], "talking",17.5f));
		StartCoroutine(AnimationAdd(sv.VehiclesParts[5], "idle",18));
		StartCoroutine(AnimationAdd(sv.VehiclesParts[4], "idle",23.2f));
		StartCoroutine (lm.ObjectonOff (sv.VehiclesParts [7], false, 23f));
		StartCoroutine (MUI.btnOpenDialog(0f,1,6,2f));




		for(int i=0; i<gm.RCCbtn.Length; i++)
		{
			gm.RCCbtn[i].GetComponent<Image>().enabled = false;
		}

		sv.VehiclesParts [6].transform.DOLocalMove (new Vector3 (-22.45f, 3.75636f, -9.53f), 1f).SetDelay(23f).SetEase(Ease.Linear).OnComplete (() => {

			sv.VehiclesParts [1].SetActive (true);
			sv.VehiclesParts [7].SetActive (false);
		});
		sv.VehiclesParts [6].transform.DOLocalRotate (new Vector3 (31.994f, 161.18f, 0f), 1f).SetDelay(23f).SetEase(Ease.Linear);
	}

	/// <summary>
	/// Plays the named clip after the delay; obj needs an Animation component holding that clip.
	/// </summary>
	IEnumerator AnimationAdd(GameObject obj, string name,float time)
	{
		yield return new WaitForSeconds (time);
		obj.GetComponent<Animation> ().Play (name);
	}
}
