using UnityEngine;

public class smartTrriger : MonoBehaviour
{
    SmartParkingHandler[] handlers;
    public bool allow;
    bool check;
    // Use this for initialization
    void Start ()
    {
        // Handlers are only found on levels 7, 8 and 10. Elsewhere handlers stays null, so hold, stop
        // and rehold must not be called there.
        if (Preferences.Instance.Level == 7 || Preferences.Instance.Level == 8  || Preferences.Instance.Level == 10)
        {
            handlers = FindObjectsOfType<SmartParkingHandler>();
        }
        allow = false;
        check = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        
    }

    public void hold()
    {
        if(!allow)
        {
            // Needs at least 8 handlers. If any is animating, nothing starts, and check stays true
            // until stop().
            for (int i = 0; i < 8; i++)
            {
                if (handlers[i].animationBool)
                {
                    check = true;
                }
            }
            if (!check)
            {
                for (int i = 0; i < handlers.Length; i++)
                {
                    handlers[i].stop = false;
                    handlers[i].startMachine();
                    allow = true;
                }
            }
        }
    }

    public void stop()
    {
        allow = false;
        for (int i = 0; i < handlers.Length; i++)
        {
            handlers[i].stop = true;
        }
        check = false;
    }
    /// <summary>
    /// Restarts every handler without checking animationBool.
    /// </summary>
    public void rehold()
    {
        if (!allow)
        {
            for (int i = 0; i < handlers.Length; i++)
            {
                handlers[i].stop = false;
                handlers[i].restartMachine();
            }
            allow = true;
        }
    }
}
