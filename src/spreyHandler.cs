using UnityEngine;
using DG.Tweening;

/// <summary>
/// Counts trigger contacts with objects tagged "sprey". Each one is retagged "Un" so it counts only
/// once, then scaled up, with particles emitted above it and the progress percentage updated;
/// reaching total contacts completes the level.
/// </summary>
public class spreyHandler : MonoBehaviour
{

    private GameManager gm;
    private int count;
    public ParticleSystem s;
    public int total = 340;
    private Vector3 v1;
    private Vector3 v;

    // Start is called before the first frame update
    void Start()
    {
        count = 0;
        v1 = new Vector3(1.5f, 1.5f, 1.5f);
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "sprey")
        {
            other.gameObject.tag = "Un";
            other.gameObject.transform.DOScale(v1, 3).SetEase(Ease.OutBounce);
            v = other.transform.position;
            v.y = v.y + 1;
            s.transform.position = v;
            s.Emit(40);
            count++;
            // With total 340, the 17th hit gives 17/340*100 = 5, shown as "5%"; the int cast drops
            // any fraction.
            float f = ((float)count / total)*100;
            gm.ProgressText.DOText(((int)f)+"%" ,0).SetEase(Ease.Linear);

            // Same as count >= total, so with total 340 the 340th hit calls LevelComplete.
            if (count > total-1)
            {
                gm.LevelComplete();
            }

        }
        
    }
}
