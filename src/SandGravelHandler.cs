using UnityEngine;

/// <summary>
/// Sits on the excavator's hand and loads the bucket when the hand meets the sand or gravel pile.
/// </summary>
public class SandGravelHandler : MonoBehaviour
{
    public ExcavatorControl ex;
    // Turned off by MixerHoleFillerClass once that load has been delivered.
    bool sandCheck = true;
    bool gravelCheck = true;

    void Start()
    {
        if (ex == null)
        {
            ex = FindObjectOfType<ExcavatorControl>();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (sandCheck && other.tag == "Sand")
        {
            ex.SandMesh.SetActive(true);
            ex.sandEffect.SetActive(true);
        }
        if (gravelCheck && other.tag == "Gravel")
        {
            ex.gravelMesh.SetActive(true);
        }
    }

    public void setSandCheck(bool value)
    {
        sandCheck = value;
    }

    public void setgravelcheck(bool value)
    {
        gravelCheck = value;
    }
}
