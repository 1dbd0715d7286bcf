/*
 * Counts the watering targets this object touches. Each target grows to a random fraction of v,
 * and on levels 6, 11 and 17 it also gets Mat. The progress text shows a percentage, and the level
 * completes once total targets are counted.
 */
using UnityEngine;
using DG.Tweening;

public class Watering : MonoBehaviour
{
    public float height;
    static bool swith = false;
    int count;
    public Vector3 v;
    public int total = 340;
    Vector3 v1;
    GameManager gm;
    int level;
    public Material Mat;
   // Use this for initialization
   void Start ()
    {
        count = 0;
        level = Preferences.Instance.Level;
        swith = false;
        gm = FindObjectOfType<GameManager>();
        
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Watering")
        {
            // Retagging to "Un" makes each target count once, even if the trigger fires again.
            other.gameObject.tag = "Un";
            // x is between 1 and 2, so v1 lies between half of v and all of v; with v = (2,2,2)
            // and x = 1.6, v1 = (1.25,1.25,1.25).
            float x = Random.Range(1, 2f);
            v1 = new Vector3(v.x / x, v.y / x, v.z / x);
            if (level == 6 || level == 11 || level == 17)
            {
                other.gameObject.GetComponent<MeshRenderer>().material = Mat;
            }
            other.gameObject.transform.DOScale(v1, 3f).SetEase(Ease.OutBounce); 
            count++;
            // The float cast avoids integer division; with total 340, count 17 gives 5%.
            float temp = ((float)count / total) * 100;
            gm.ProgressText.DOText((int)temp + "%", 0).SetEase(Ease.Linear);
            // Same as count >= total, so with the default the 340th target completes the level.
            if (count > total - 1)
            {
                gm.LevelComplete();
            }

        }
    }
}
