/*
 * Counts particle hits on objects tagged "Watering". For each hit it hides the first child's mesh
 * and scales the grandchild to v with y set to height. It also updates the percent text, and on
 * the total-th hit sets gm.FC to 'W' and completes the level.
 */
using UnityEngine;


using DG.Tweening;
public class characterparticlecollision : MonoBehaviour 
{
    
    public Vector3 v;
    public float height;
    int count;
     public int total = 340;
    GameManager gm;
    // Use this for initialization
    void Start () 
    {
        count = 0;
        gm = FindObjectOfType<GameManager>();
    }
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    void OnParticleCollision(GameObject other)
    {
        if (other.gameObject.tag=="Watering")
        {
            // Retagging stops later particles from counting the same object again.
            other.gameObject.tag = "Un";
            GameObject scaleObj = other.gameObject.transform.GetChild(0).GetChild(0).gameObject;
            other.gameObject.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = false;
            // v keeps its x and z and takes height as y; v is rewritten on each hit, so the
            // inspector's y applies to none.
            v = new Vector3(v.x,height,v.z);
            scaleObj.transform.DOScale(v, 1).SetEase(Ease.Linear);
            count++;
            float temp = ((float)count / total) * 100;
            gm.ProgressText.DOText((int)temp + "%", 0).SetEase(Ease.Linear);
            if (count > total - 1)
            {
                gm.FC = 'W';
                gm.LevelComplete();
            }
        }
    }
}
