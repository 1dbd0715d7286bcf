using UnityEngine;

using DG.Tweening;
public class plowingoOrseeding : MonoBehaviour
{
    private int count;
    public int total = 318;
    GameManager gm;
    public Vector3 v;
    // Use this for initialization
    void Start()
    {
        count = 0;
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        // The spot is retagged so it is never counted twice.
        if (other.tag == "Plowing")
        {
            other.gameObject.tag = "Un";
            // The spot's mesh is hidden and its first child bounces up to scale v over 3 s.
            other.gameObject.GetComponent<MeshRenderer>().enabled = false;
            other.gameObject.transform.GetChild(0).DOScale(v, 3).SetEase(Ease.OutBounce);
            count++;
            float temp = ((float)count / total) * 100;
            gm.ProgressText.DOText((int)temp + "%", 0).SetEase(Ease.Linear);
            // Completes on the total-th spot, the 318th by default.
            if (count > total - 1)
            {
                gm.LevelComplete();
            }

        }
    }
}
