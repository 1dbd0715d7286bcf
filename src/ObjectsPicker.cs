/*
 * Grabs objects tagged "Pick" that enter this trigger: each is reparented under pickerPosition and
 * tweened by DOTween to its local origin over one second, and VehiclesParts[8] is hidden. The
 * collider is remembered so getPicked can snap it into place and strip its Rigidbody. sv is
 * fetched one second after Start, and the trigger relies on that delay having passed.
 */
using DG.Tweening;
using UnityEngine;

public class ObjectsPicker : MonoBehaviour 
{
	public GameObject pickerPosition;
	public bool picked;
	public GameObject exDirt;
	public GameObject sandParticle;
	Collider otherObject;
	SwitchVehicle sv;

	// Use this for initialization
	void Start () 
	{
		Invoke ("lateget", 1);
	}

	// Update is called once per frame
	void Update () 
	{
		
	}

	void lateget()
	{
		sv = FindObjectOfType<SwitchVehicle> ();
	}

	void OnTriggerEnter(Collider other)
	{
		print (""+other.gameObject.tag);
		if (other.gameObject.tag == "Pick") 
		{
			otherObject = other;
			other.gameObject.transform.SetParent (pickerPosition.transform);
			other.gameObject.transform.DOLocalMove (new Vector3 (0, 0, 0), 1);
			sv.VehiclesParts [8].SetActive (false);
		}

	}

	void OnTriggerExit(Collider other)
	{
		// Any collider leaving, not only the picked one, clears picked and hides pickerPosition.
		picked = false;
		pickerPosition.SetActive (false);
	}

	public void getPicked()
	{
		// Unity's object truthiness also treats destroyed objects as missing, so a destroyed pick
		// skips the snap.
		if (otherObject != null && otherObject.gameObject) 
		{
			otherObject.gameObject.transform.position = pickerPosition.transform.position;
			otherObject.gameObject.transform.rotation = pickerPosition.transform.rotation; 
			otherObject.gameObject.transform.parent = pickerPosition.transform; 
			if (otherObject.gameObject.GetComponent<Rigidbody> ()) 
			{
				// With the Rigidbody removed, physics no longer moves the object away from its new
				// parent.
				Destroy (otherObject.gameObject.GetComponent<Rigidbody> ());
			}

		}
	
	picked = false;
	}
}
