/*
 * Spins obj on x forever and cuts the grass this object touches. Each grass object shrinks to zero
 * over half a second and is then deactivated. The level completes at the 180th one.
 */
using UnityEngine;
using DG.Tweening;

public class grassHandler : MonoBehaviour
{
    public GameObject obj;
    GameManager gm;
    int count;
	// Use this for initialization
	void Start ()
    {
        obj.transform.DOLocalRotate(new Vector3(180, obj.transform.localEulerAngles.y, obj.transform.localEulerAngles.z), 0.5f).SetLoops(-1).SetEase(Ease.Linear);
        gm = FindObjectOfType<GameManager>();
        count = 0;
        
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag=="grass")
        {
            // Retagging first keeps a shrinking blade from being counted again.
            other.gameObject.tag = "Un";
            count++;
            other.gameObject.transform.DOScale(new Vector3(0, 0, 0), 0.5f).SetEase(Ease.Linear).OnComplete(()=> {
               other.gameObject.SetActive(false);
            });
            // count > 179 means the 180th grass object completes the level.
            if (count>179)
            {
                gm.LevelComplete();
            }
        }
    }
}
