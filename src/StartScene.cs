/*
 * Keeps a singleton that tweens two bar characters to x = 1 once the player becomes visible. Awake
 * sets the instance. Start finds the characters by name and calls HideCamaleon, which sets
 * notHide. Update then waits for first to be false and for playerController.IsVisible before
 * calling ShowCamaleon. ShowCamaleon clears notHide, so the move runs once until HideCamaleon sets
 * notHide again.
 */
using UnityEngine;
using DG.Tweening;

public class StartScene : MonoBehaviour {
   
	static StartScene _instance;
    public static StartScene SINGLETON
    {
        get
        {
            return _instance;
        }
    }

	GameObject camaleonVerde;
	GameObject camaleonAzul;
	static bool notHide;
    /// <summary>
    /// Starts true, so Update shows nothing until FirstTimeToShow sets it to false or ShowCamaleon
    /// runs.
    /// </summary>
    static bool first = true;
    public static bool NotHide
	{
		set {
			notHide = value;
		}
	}
    public static bool FirstTimeToShow
    {
        set
        {
            first = value;
        }
    }

    TextController tc1,tc2;
    void Awake()
    {
        _instance = this;
    }

	// Use this for initialization
	void Start () {
        camaleonVerde = GameObject.Find("BarCamaleonVerde");
        camaleonAzul = GameObject.Find("BarCamaleonAzul");
		SINGLETON.HideCamaleon();
        // Depends on child order: child 2 and child 3 of "barsGroup" must each hold a
        // TextController in their first child.
        tc1 = GameObject.Find("barsGroup").gameObject.transform.GetChild(2).transform.GetChild(0).GetComponent<TextController>();
        tc2 = GameObject.Find("barsGroup").gameObject.transform.GetChild(3).transform.GetChild(0).GetComponent<TextController>(); 
    }

	public void HideCamaleon()
	{
        // Runs only when notHide is not already set, so repeated calls do nothing.
        if (!notHide)
        {
            notHide = true;
            HandleVisibility(false);
           
        }
	}

	// Update is called once per frame
	void Update () {
		if (notHide && !first) {
            if (playerController.IsVisible)
            {
               
                SINGLETON.ShowCamaleon();
            }
        }
	}

    public void ShowCamaleon()
    {
        notHide = false;
        first = false;
        HandleVisibility(true);
    }

	void HandleVisibility(bool show)
	{
		if (show) {
			if (camaleonAzul != null && camaleonVerde != null) {
                tc1.isOnScreen = true;
                tc2.isOnScreen = true;
				camaleonAzul.transform.DOMoveX(1,1);
				camaleonVerde.transform.DOMoveX(1,1);
			}
		} else {
			if (camaleonAzul != null && camaleonVerde != null) {
				camaleonVerde.SetActive (true);
			}
		}
	}
}
