using UnityEngine;

public class DieTimer : MonoBehaviour {
	
	float m_fTimer;
	public float SecondsToDie = 10.0f;

	// Use this for initialization
	void Start () {
		m_fTimer = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		m_fTimer += Time.deltaTime;
		// Uses scaled time, so setting Time.timeScale to 0 also stops this countdown.
		if ( m_fTimer > SecondsToDie ) Destroy(gameObject);
	}
}
