/*
 * Tracks when an object named "Hand" enters this trigger and, if the excavator is carrying sand or
 * gravel, takes that load: the load mesh is hidden, SandGravelHandler is told it is gone,
 * VehiclesParts[3] is shown for three seconds, and sandC or conC is set. Once both flags are true,
 * the scene switches to the mixer stage. Vehicle parts are swapped, excavator buttons and RCC
 * button images are hidden, briefing page 2 opens, and the free camera moves to the mixer vehicle.
 * OnTriggerEnter dereferences ex, sv and MUI, so it relies on LateGet having run two seconds after
 * Start. Other scripts read area and keep a signal flag and a counter through the getters and
 * setters.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MixerHoleFillerClass:MonoBehaviour{

	/// <summary>
	/// True while the "Hand" collider is inside the trigger; only the hand leaving clears it.
	/// </summary>
	bool area;
	bool signal;
	/// <summary>
	/// Only ever incremented by setCount and never reset in this class.
	/// </summary>
	int count;
	/// <summary>
	/// sandC and conC are set here but never cleared, so once both are true, every later hand entry
	/// reruns the mixer-stage block.
	/// </summary>
	public bool sandC;
	public bool conC;
	LevelManager lm;
	SwitchControl sc;
	ExcavatorControl ex;
	GameManager gm;
	SandGravelHandler SG;
	SwitchVehicle sv;
	MissionUI MUI;

	public GameObject sandAnimation;
	public GameObject gravelAnimation;
	public bool SpeacialCheck;



	
	void Start(){

		lm = FindObjectOfType<LevelManager>();
		sc = FindObjectOfType<SwitchControl>();
		gm = FindObjectOfType<GameManager>();
		SG = FindObjectOfType<SandGravelHandler>();
		// sv, ex and MUI are resolved only after this two-second delay.
		Invoke("LateGet",2f);
	}


	void Update(){

	}

	void OnTriggerEnter(Collider other){
		Debug.Log("Eenter:"+other.tag);
		if (other.name == "Hand") {		
			area = true;
		
			// These two checks fire only when exactly one load mesh is showing. If both are
			// active, neither fires, but the two blocks below both run, hide both meshes and set
			// both flags.
			if (ex.SandMesh.activeSelf && !ex.gravelMesh.activeSelf) {			
				sandC = true;
				Debug.Log("Sand true");
			}
			if(!ex.SandMesh.activeSelf && ex.gravelMesh.activeSelf){
				conC = true;
				Debug.Log("gravel true");
		}



			// Sand delivery: VehiclesParts[3] is shown now and hidden by LateOFFOn three seconds
			// later.
			if (ex.SandMesh.activeSelf) {
				ex.sandEffect.SetActive (false);
				ex.SandMesh.SetActive (false);
				sv.VehiclesParts[3].SetActive (true);
				StartCoroutine(LateOFFOn(sv.VehiclesParts[3],false,3f));
				Debug.Log ("Sand Done");
				sandAnimation.SetActive (false);

				SG.setSandCheck (false);

				sandC = true;
			}
				
			


			// Runs after the sand block, so it sees the sand mesh already hidden and only reacts
			// to the gravel mesh.
			if(ex.gravelMesh.activeSelf){
				ex.gravelMesh.SetActive (false);
				ex.sandEffect.SetActive (false);
				Debug.Log("gravel Done Done");
				gravelAnimation.SetActive (false);

				SG.setgravelcheck (false);

				sv.VehiclesParts[3].SetActive (true);
				StartCoroutine(LateOFFOn(sv.VehiclesParts[3],false,3f));
				conC = true;
			}





			// Both loads delivered, checked on every hand entry rather than only on the delivery
			// that completes the pair.
			if (conC && sandC) {
				gm.mixerBtns [0].SetActive (true);
				sv.VehiclesParts [12].SetActive (false);
				sv.VehiclesParts [13].SetActive (true);
				sv.VehiclesParts [10].SetActive (false);
				sv.VehiclesParts [11].SetActive (false);
				 


				for(int i=0 ; i<gm.EXBtnControlls.Length;i++){
					gm.EXBtnControlls[i].SetActive(false);
				}
				gm.mixerBtns [0].SetActive (true);
				SpeacialCheck = true;
				for(int i=0 ; i<gm.RCCbtn.Length;i++){
					gm.RCCbtn[i].GetComponent<Image>().enabled = false;
				}
				sv.VehiclesParts[9].SetActive (false);
				sv.VehiclesParts[7].SetActive (true);
				sv.VehiclesParts[8].SetActive (true);
				sv.VehiclesParts [6].SetActive (true);
				// Mixer vehicle lm.playervehicles[5].Vehicles[0] is deactivated after 2 seconds,
				// the same delay given to LateFreeCamaraSet for that object below.
				StartCoroutine(LateOFFOn(lm.playervehicles[5].Vehicles[0],false,2f));
				MUI.currentPage = 2;
				MUI.btnOpenBriefing();
				StartCoroutine(lm.LateFreeCamaraSet(lm.playervehicles[5].Vehicles[0],2f));

				for(int i=0 ; i<gm.EXBtnControlls.Length;i++){
					gm.EXBtnControlls[i].SetActive(false);
				}
				gm.mixerBtns [0].SetActive (true);
				SpeacialCheck = true;
				for(int i=0 ; i<gm.RCCbtn.Length;i++){
					gm.RCCbtn[i].GetComponent<Image>().enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Waits the given seconds, then sets obj active or inactive as requested.
	/// </summary>
	IEnumerator LateOFFOn(GameObject obj,bool value,float time){
		yield return new WaitForSeconds (time);
		obj.SetActive (value);
	}

	void OnTriggerExit(Collider other){
		Debug.Log("Exxitenter:");
		// Only the hand leaving clears area.
		if (other.name == "Hand") {
			area = false;
		}
	}

	/// <summary>
	/// Reports whether the hand is currently inside the trigger.
	/// </summary>
	public bool getArea(){
		return area;
	}

	public void setSignal(bool value){
		signal = value;
	}

	public bool getSignal(){
		return signal;
	}

	public void setCount(){
		count++;
	}

	public int getCount(){
		return count;
	}


	void SwitchCar(){
		sc.SwitchVehicle ();
		sc.SwitchVehicle ();
	}


	void FillHole(){

	}




	/// <summary>
	/// Second lookup pass, run two seconds after Start.
	/// </summary>
	void LateGet()
	{
		sv = FindObjectOfType<SwitchVehicle> ();
		ex = FindObjectOfType<ExcavatorControl> ();
		MUI= FindObjectOfType<MissionUI>();


	}

}
