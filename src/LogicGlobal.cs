using UnityEngine;

/// <summary>
/// GlobalGUI draws the header label shared by the sample OnGUI scripts. Update loads build-index
/// scenes 0 to 3 when keys 1 to 4 are pressed, reading them through the ControlFreak2 input
/// wrapper.
/// </summary>
public class LogicGlobal : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public static void GlobalGUI()
	{
		GUILayout.Label("Press 1-4 to select different sample scenes");

		GUILayout.Space(20);
	}
	
	// Update is called once per frame
	void Update () {
		if( ControlFreak2.CF2Input.GetKeyDown(KeyCode.Alpha1) )
		{
			Application.LoadLevel(0);
		}
		if( ControlFreak2.CF2Input.GetKeyDown(KeyCode.Alpha2) )
		{
			Application.LoadLevel(1);
		}
		if( ControlFreak2.CF2Input.GetKeyDown(KeyCode.Alpha3) )
		{
			Application.LoadLevel(2);
		}
		if( ControlFreak2.CF2Input.GetKeyDown(KeyCode.Alpha4) )
		{
			Application.LoadLevel(3);
		}
	}
}
