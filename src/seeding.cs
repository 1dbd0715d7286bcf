using UnityEngine;


using DG.Tweening;
public class seeding : MonoBehaviour {
    /// <summary>
    /// count is static and shared by every seeding instance, and each instance's Start resets it.
    /// </summary>
    private static int count = 0;
    public Vector3 v;
    public float total=299;
    public int level;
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

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Seeding")
        {
            other.gameObject.tag = "Un";
           
            other.gameObject.transform.DOScale(v, 5).SetEase(Ease.OutBounce);
            count++;
            // Float division by total. With the default total of 299, 299 seeds show 100%.
            float temp = (count / total) * 100;
            gm.ProgressText.DOText((int)temp + "%", 0).SetEase(Ease.Linear);
            // Completes on the total-th seed, the 299th by default.
            if (count > total - 1)
            {
                gm.LevelComplete();
            }

        }
    }
}
