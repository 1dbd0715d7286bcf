using UnityEngine;

/// <summary>
/// A smart parking machine: its platform rises along local y from downHeight to upHeight at speed
/// units a second, and pauses while stop is true.
/// </summary>
public class SmartParkingHandler : MonoBehaviour
{
    public Transform platform;
    public float downHeight;
    public float upHeight;
    public float speed = 1f;
    public bool stop;
    /// <summary>
    /// True from startMachine until the platform reaches upHeight, paused or not.
    /// </summary>
    public bool animationBool;

    void Update()
    {
        if (!animationBool || stop)
        {
            return;
        }
        Vector3 pos = platform.localPosition;
        pos.y += speed * Time.deltaTime;
        if (pos.y >= upHeight)
        {
            pos.y = upHeight;
            animationBool = false;
        }
        platform.localPosition = pos;
    }

    /// <summary>
    /// Starts a new run with the platform at its down height.
    /// </summary>
    public void startMachine()
    {
        Vector3 pos = platform.localPosition;
        pos.y = downHeight;
        platform.localPosition = pos;
        animationBool = true;
    }

    /// <summary>
    /// Goes on from where the platform is; a finished run stays finished.
    /// </summary>
    public void restartMachine()
    {
        if (platform.localPosition.y < upHeight)
        {
            animationBool = true;
        }
    }
}
