// Stand-in for ZalrefenSdk, the ad SDK: it records whether the banner and the native ad were asked to show
// and shows no ads.
public class ZalrefenSdk
{
    static ZalrefenSdk instance;

    public static ZalrefenSdk Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ZalrefenSdk();
            }
            return instance;
        }
    }

    public bool bannerShown;
    public bool nativeShown;

    public void HideBanner()
    {
        bannerShown = false;
    }

    public void ShowNative()
    {
        nativeShown = true;
    }
}
