using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {

	/// <summary>
	/// A static flag is shared across the class. Only the first object with this script persists,
	/// and later ones are destroyed, even different objects.
	/// </summary>
	static bool created = false;
	void Awake()
	{
		Debug.Log ("Dont destroy : " + gameObject.name);

		if (!created)
		{
			// this is the first instance - make it persist
			DontDestroyOnLoad(this.gameObject);
			created = true;
		}
		else
		{

			// this must be a duplicate from a scene reload - DESTROY!
			Destroy(this.gameObject);
		}
	} 
}
