/*
 * Runs the main menu. On start it loads the ad networks and shows an ad, then wires the sound
 * toggle, play and rate buttons. It also sets the sound icon to match the shared soundsEnabled
 * flag, so the icon is right when the menu is re-entered. The Escape key quits the app.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class MainMenuClickListeners : MonoBehaviour {

	public GameObject Sound;
	public GameObject Play;
	public GameObject RateUs;	
	private AudioScript mAudioScript;
	
	void Start () {
		AdNetworkID_Android.LoadAdNetworks();
		Advertisement.Show();
		
		Sound.GetComponent<DialogButton>().TouchDown_Click_Event += SoundClickListener; 
		Play.GetComponent<DialogButton>().TouchDown_Click_Event += PlayClickListener; 
		Play.GetComponent<DialogButton>().TouchUp_Click_Event += PlayUpClickListener; 
		RateUs.GetComponent<DialogButton>().TouchDown_Click_Event += RateUsClickListener; 
		RateUs.GetComponent<DialogButton>().TouchUp_Click_Event += RateUsUpClickListener; 
		
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		mAudioScript.playMusic(-1);
		
        // The flag lives in StaticVariables, so it keeps its value across scene loads during a
        // session.
        if (StaticVariables.soundsEnabled)
            Sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("sound", typeof(Sprite)) as Sprite;
		else
            Sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("SoundOff", typeof(Sprite)) as Sprite;
	}
	
	void RateUsClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	
	void RateUsUpClickListener(GameObject sender)
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.pony.horse.simulator.kids");
	}
	
	void SoundClickListener(GameObject sender)
	{
        // The global flag is flipped first, and then the icon and music call are chosen from its
        // new value.
        StaticVariables.soundsEnabled = !StaticVariables.soundsEnabled;
        if (StaticVariables.soundsEnabled)
		{
            Sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sound", typeof(Sprite)) as Sprite;
			mAudioScript.playMusic(-1);		
		}	
		else
		{
            Sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("SoundOff", typeof(Sprite)) as Sprite;
			mAudioScript.playMusic(-2);
		}
	}
	
	void PlayClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}

    /// <summary>
    /// Play responds on touch-up only; its touch-down handler just plays the click.
    /// </summary>
    void PlayUpClickListener(GameObject sender)
    {
		Application.LoadLevel("PonySelection");
    }

    void Update()
    {
        // Unity also reports the Android back button as KeyCode.Escape, so that button quits from
        // this menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			Application.Quit();
        }
    }
}
