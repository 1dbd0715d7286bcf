using UnityEngine;
using DG.Tweening;

public class wheatextrahandler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "wheatextra")
        {
            // Retagging means each object is flattened only once.
            other.gameObject.tag = "Un";

            // Squashes the height to nearly zero over half a second.
            other.gameObject.transform.DOScale(new Vector3(2f, 0.001f, 3f), .5f);
            
        }

    }
}
