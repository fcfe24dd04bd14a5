using UnityEngine;
using DG.Tweening;

/// <summary>
/// Shows the logo for four seconds, then covers the screen with a fading texture and shows the ad
/// banner unless "purchased" is 1.
/// </summary>
public class SplashScreen : MonoBehaviour {
    //Time when we started
    private float StartTime;
    //Reference to the logo
    public GameObject logo;
    //Whether we are fading the scene yet
    private bool fading;
    //The texture used for fading
    public Texture2D theTexture;
    int itemBalance;
    GameObject grey;

	void Start ()
    {
        //Make the logo slowly fade in
        logo.GetComponent<Renderer>().material.DOFade(1,1);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        grey = GameObject.Find("grey_splash");
		
	}
	
	void Update () {
            
            // Read every frame so that a purchase made during play hides the banner straight away.
            itemBalance = PlayerPrefs.GetInt("purchased", 0); 

            // Checking grey makes this branch run once, because grey is destroyed inside it.
            if (Time.time - StartTime >= 4 && grey)
            {
                
                //Start the fade
                Destroy(grey);
                logo.SetActive(false);
                fading = true;

                if(itemBalance == 0)
                {
                    AdmobShowBanner.SINGLETON.ShowBanner();
                }
                

            }
            // Runs every frame, so the banner stays hidden while purchased is 1 and showAd is 1.
            if (itemBalance == 1 && AdmobShowBanner.SINGLETON.showAd == 1)
            {
                AdmobShowBanner.SINGLETON.HideBanner();
            }

        }
    //Handle fading
    public void OnGUI()
    {
        //If we are fading
        if (fading)
        {
            //Set the transparency to match the fade progress
           GUI.color = Color.white;
	    // Alpha goes from 1 at four seconds to 0 at five; Lerp clamps, so the texture is then
	    // drawn fully transparent.
	    GUI.color = new Vector4(GUI.color.r,GUI.color.g, GUI.color.b, Mathf.Lerp(1.0f, 0.0f, Time.time - 4));

            //Draw the texture to cover the screen
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), theTexture);
         }
    }
}
