// Stand-in for the AdMob banner: no ad network here; it keeps showAd and prints each change.
using UnityEngine;

public class AdmobShowBanner : MonoBehaviour {
    public static AdmobShowBanner SINGLETON;
    public int showAd;

    void Awake() {
        SINGLETON = this;
    }

    public void ShowBanner() {
        showAd = 1;
        Engine.Log("banner shown");
    }

    public void HideBanner() {
        showAd = 0;
        Engine.Log("banner hidden");
    }
}
