/*
 * Controls a running level. Each frame it picks the camera script from the shared touch flags,
 * hides the HUD while an overlay is open or the player is rearing, shows the carrot counts, and
 * counts the timer down. It then checks the outcome. When both carrot counts exactly match their
 * targets, it unlocks the next level, shows an interstitial once and opens the success screen
 * after a second. When time runs out short of a target, or either count goes past its target, it
 * shows an ad and the fail screen once. A switch button hands control back and forth between the
 * pony and the horse.
 */
using UnityEngine;
using System;

public class MainScript : MonoBehaviour
{

    /// <summary>
    /// A win needs exactly these counts. Collecting more than a target counts as a failure.
    /// </summary>
    public int NoofCarrotsPony;
	public int NoofCarrotsHorse;
    public GameObject Buttons;
    public GameObject Bars;
    public GameObject MainCamera;
    public GameObject Player;
    public GameObject SideCamera;
    public GameObject SwitchHorse;
    public GameObject PauseScreen;
    public GameObject ObjFail;
    public GameObject ObjSuccess;
    public GameObject Objective;
	public GameObject Pony;
	public GameObject Horse;	
    /// <summary>
    /// Seconds left, set in the Inspector. It only decreases while no overlay is open and the
    /// player is not rearing.
    /// </summary>
    public float targetTime = 0.00f;
    /// <summary>
    /// The win branch calls Invoke every frame while the win holds, so this flag keeps the success
    /// screen from being activated repeatedly.
    /// </summary>
    private bool isonewin = true;
    private bool oneTimeAd = true;
    private AudioScript mAudioScript;
    public TextMesh TimeText;
    public TextMesh CarrotTextPony;
	public TextMesh CarrotTextHorse;
    /// <summary>
    /// Keeps the fail branch from repeating its ad and activation on later frames.
    /// </summary>
    private bool oneLevelFailed = false;
    /// <summary>
    /// True while the pony's ClickListeners has control, which is how the level starts.
    /// </summary>
    private bool Switching = true;
	
	void Awake ()
	{
		// The interstitial is preloaded in Awake so it has the level's duration to load before it
		// is shown.
		AdNetwork.PreLoad_AdMobInterstitial ();
	}
	
    void Start()
    {
        StaticVariables.reset();
        SwitchHorse.GetComponent<DialogButton>().TouchUp_Click_Event += SwitchHorseUpClickListener;
		// Invoke looks up the method by its name string, so the name must match
		// HorseClickListenerOff exactly.
		Invoke("HorseClickListenerOff", 1.0f);
		
    }
	void HorseClickListenerOff() {
		Horse.GetComponent<ClickListenersHorse>().enabled = false;
	}
	/// <summary>
	/// Each press swaps which control script is enabled and resets both animals to Idle, so the one
	/// losing control does not keep moving. HorseSwitch is false while the horse is in control.
	/// </summary>
	void SwitchHorseUpClickListener(GameObject sender)
    {
        if (Switching)
        {
            SwitchHorse.GetComponent<SpriteRenderer>().sprite = Resources.Load("PonyCome", typeof(Sprite)) as Sprite;
            Pony.GetComponent<ClickListeners>().enabled = false;
            Horse.GetComponent<ClickListenersHorse>().enabled = true;
            Pony.animation.Play("Idle");
            Horse.animation.Play("Idle");
			StaticVariables.HorseSwitch = false;
            Switching = false;
        }
        else if (!Switching)
        {
            SwitchHorse.GetComponent<SpriteRenderer>().sprite = Resources.Load("HorseCome", typeof(Sprite)) as Sprite;
            Pony.GetComponent<ClickListeners>().enabled = true;
            Horse.GetComponent<ClickListenersHorse>().enabled = false;
            Pony.animation.Play("Idle");
            Horse.animation.Play("Idle");
			StaticVariables.HorseSwitch = true;
            Switching = true;
		}
     }
	
	
	void Update()
	{
		// OrbitCamera sets isTouchScreen itself on a one-finger drag. If neither flag is set, the
		// cameras are left as they were.
		if (StaticVariables.isTouch) {
			MainCamera.GetComponent<SmoothFollowCS> ().enabled = true;
			MainCamera.GetComponent<OrbitCamera> ().enabled = false;
				
		} else if (!StaticVariables.isTouch && StaticVariables.isTouchScreen) {
			MainCamera.GetComponent<SmoothFollowCS> ().enabled = false;
			MainCamera.GetComponent<OrbitCamera> ().enabled = true;
		} 
		
		if (ObjSuccess.activeInHierarchy || PauseScreen.activeInHierarchy || ObjFail.activeInHierarchy || Objective.activeInHierarchy || Player.animation.IsPlaying("Rearing") )
		{
			Buttons.SetActive(false);
			Bars.SetActive(false);	
		}
		else if(!ObjSuccess.activeInHierarchy || !PauseScreen.activeInHierarchy || !ObjFail.activeInHierarchy || !Objective.activeInHierarchy || !Player.animation.IsPlaying("Rearing"))
		{
			Buttons.SetActive(true);
			Bars.SetActive(true);	
		}
		
		CarrotTextPony.text = StaticVariables.CarrotCountPony.ToString();
		CarrotTextHorse.text = StaticVariables.CarrotCountHorse.ToString();
		
		if (!PauseScreen.activeInHierarchy && !Objective.activeInHierarchy
            && !ObjSuccess.activeInHierarchy && !ObjFail.activeInHierarchy && !Player.animation.IsPlaying("Rearing"))
		{
			// Frame time is subtracted, so the value can drop below zero before the fail check
			// reacts.
			targetTime -= Time.deltaTime;
		}
		
		string timerString = ToHoursMinutesSeconds(targetTime);
		TimeText.text = timerString;
	
		// For example, winning with SelectedLevel 3 gives LastLevel 4. If UnlockedLevels is 3 and
		// MaxLevels is at least 4, it becomes 4. Replaying an earlier level leaves the count
		// alone, and winning the last level stores nothing.
		if (NoofCarrotsPony == StaticVariables.CarrotCountPony && NoofCarrotsHorse == StaticVariables.CarrotCountHorse)
		{			
			int LastLevel = PlayerPrefs.GetInt("SelectedLevel") + 1;
			int count = PlayerPrefs.GetInt("UnlockedLevels");
			if (LastLevel <= StaticVariables.MaxLevels && count < LastLevel)
			{				
				PlayerPrefs.SetInt("UnlockedLevels", LastLevel);
			}
			else
			{
			}
            if (oneTimeAd)
            {
                oneTimeAd = false;
                AdNetwork.showAdMobInterstitial();
            }
            // This is reached every frame while the win holds; isonewin limits the effect to one
            // activation.
            Invoke("WinAnimPlay", 1);
        }
		else if((NoofCarrotsPony > StaticVariables.CarrotCountPony && targetTime <= 0)
               || (NoofCarrotsHorse > StaticVariables.CarrotCountHorse && targetTime <= 0)
               || (NoofCarrotsPony > StaticVariables.CarrotCountPony && NoofCarrotsHorse > StaticVariables.CarrotCountHorse && targetTime <= 0)
               || (NoofCarrotsPony < StaticVariables.CarrotCountPony || NoofCarrotsHorse < StaticVariables.CarrotCountHorse))
        {
            if (!oneLevelFailed)
            {
				AdNetwork.showAdMobInterstitial();
                oneLevelFailed = true;
                ObjFail.SetActive(true);
            }
        }
	}
    /// <summary>
    /// Called by name through Invoke one second after the win is detected.
    /// </summary>
    void WinAnimPlay()
    {
        if (isonewin)
        {
            isonewin = false;
            ObjSuccess.SetActive(true);
        }
    }

    /// <summary>
    /// Formats as "MM:SS"; for example, 125.7 gives "02:05".
    /// More than 99 minutes shows three digits.
    /// </summary>
    string ToHoursMinutesSeconds(float seconds)
    {
        // The cast binds before the division, so the minutes use integer division. The float %
        // keeps a fractional remainder, which is truncated when passed to ToDualDigit.
        var secs = seconds % 60;
        int theMinutes = (int)seconds / 60;
        string divider = ":";
        return string.Format("{0}{1}{2}", ToDualDigit(theMinutes), divider, ToDualDigit((int)secs));
    }

    /// <summary>
    /// For example, 125 gives "02Min, 05Sec", while 120 has a "00" seconds part and gives
    /// "02Minutes".
    /// </summary>
    string ToMinutesSeconds(float seconds)
    {
        var secs = seconds % 60;
        int theMinutes = (int)seconds / 60;
        if (!ToDualDigit((int)secs).Equals("00"))
            return string.Format("{0}{1}{2}", ToDualDigit(theMinutes) + "Min, ", ToDualDigit((int)secs) + "Sec", "");
        else
            return string.Format("{0}{1}{2}", ToDualDigit(theMinutes), "Minutes", "");
    }

    /// <summary>
    /// Pads only values below 10: 7 gives "07", 42 gives "42" and 125 gives "125".
    /// </summary>
    string ToDualDigit(int value)
    {
        if (value < 10)
            return "0" + value;

        else
            return "" + value;
    }
}
