/*
 * Swaps two objects around a "Hand" collider: obj2 shows while the hand stays inside. In level 2
 * only, obj1 is restored at start and whenever any collider leaves.
 */
using UnityEngine;

public class OutlineHandler : MonoBehaviour 
{
	public GameObject obj1;
	public GameObject obj2;
	// Use this for initialization
	void Start () 
	{
		if(Preferences.Instance.Level == 2)
		{
			obj1.SetActive (true);
			obj2.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// In other levels nothing switches back after the hand leaves.
	/// </summary>
	void OnTriggerExit(Collider other){
		if(Preferences.Instance.Level == 2)
		{
			obj1.SetActive (true);
			obj2.SetActive (false);
		}
	}

	void OnTriggerStay(Collider other){
		if (other.name == "Hand") {
			obj1.SetActive (false);
			obj2.SetActive (true);
		}
	}



}
