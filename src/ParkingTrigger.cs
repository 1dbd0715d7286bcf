/*
 * Reports occupancy of one parking zone to the ParkingManager found at Start, replacing any
 * tManager set in the inspector. While a collider tagged Vehicle, Trailer or Player, or named
 * Trigger-Front or Trigger-Back, stays inside, tNum picks the flag: 1 sets t0, 2 t1, 3 t2, 4 t3.
 * Other tNum values do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParkingTrigger : MonoBehaviour {
	public int tNum;
	public ParkingManager tManager;
	GameManager gm;

	void Start(){
		gm = FindObjectOfType<GameManager> ();
		tManager = FindObjectOfType<ParkingManager> ();
	}
	void OnTriggerStay(Collider col){
		if (col.tag == "Vehicle" || col.tag == "Trailer" || col.tag == "Player" || col.name == "Trigger-Front"  || col.name == "Trigger-Back" ) {
			if (tNum == 1) {
				tManager.t0 = true;
			} else if (tNum == 2) {
				tManager.t1 = true;
			} else if (tNum == 3) {
				tManager.t2 = true;
			} else if (tNum == 4) {
				tManager.t3 = true;
			}
		}
	}
	/// <summary>
	/// One qualifying collider leaving clears the flag even if another is still inside, though
	/// OnTriggerStay sets it again on the next physics step.
	/// </summary>
	void OnTriggerExit(Collider col){
		if (col.tag == "Vehicle" || col.tag == "Trailer" || col.tag == "Player" || col.name == "Trigger-Front" || col.name == "Trigger-Back") {
			if (tNum == 1) {
				tManager.t0 = false;
			} else if (tNum == 2) {
				tManager.t1 = false;
			} else if (tNum == 3) {
				tManager.t2 = false;
			} else if (tNum == 4) {
				tManager.t3 = false;
			}
		}
	}
	IEnumerator check(GameObject obj,float time){
		yield return new WaitForSeconds(time);
		obj.SetActive(true);
	}
}
