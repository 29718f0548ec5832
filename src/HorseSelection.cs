/*
 * Runs the horse selection screen. Each button plays a click on touch down and acts on touch up:
 * Back loads PonySelection, Select loads LevelSelection, and Forward and Backward change
 * StaticVariables.HorseId. Update reads HorseId every frame to slide MainCamera towards that
 * horse's z position and to hide the arrow at either end.
 */
using UnityEngine;

public class HorseSelection : MonoBehaviour {
    public GameObject Back;
    public GameObject Select;
    public GameObject Forward;
    public GameObject Backward;
    AudioScript mAudioScript;



	// Use this for initialization
	void Start () {
        Back.GetComponent<DialogButton>().TouchDown_Click_Event += BackClickListener;
        Back.GetComponent<DialogButton>().TouchUp_Click_Event += BackUpClickListener;
        Select.GetComponent<DialogButton>().TouchDown_Click_Event += SelectClickListener;
        Select.GetComponent<DialogButton>().TouchUp_Click_Event += SelectUpClickListener;
        Forward.GetComponent<DialogButton>().TouchDown_Click_Event += ForwardClickListener;
        Forward.GetComponent<DialogButton>().TouchUp_Click_Event += ForwardUpClickListener;
        Backward.GetComponent<DialogButton>().TouchDown_Click_Event += BackwardClickListener;
        Backward.GetComponent<DialogButton>().TouchUp_Click_Event += BackwardUpClickListener;

		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript> ();
		mAudioScript.playMusic (-1);

	}


    void BackClickListener(GameObject sender)
    {

        mAudioScript.playButtonClickSound();

    }

    void BackUpClickListener(GameObject sender)
    {
        
        Application.LoadLevel("PonySelection");


    }


    void SelectClickListener(GameObject sender)
    {

        mAudioScript.playButtonClickSound();

    }

    void SelectUpClickListener(GameObject sender)
    {

        
		Application.LoadLevel("LevelSelection");

    }


    void ForwardClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }

    void ForwardUpClickListener(GameObject sender)
    {
        // Update hides Forward once HorseId reaches 3, which stops further presses from the
        // screen.
        StaticVariables.HorseId++;
    }

    void BackwardClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }


    void BackwardUpClickListener(GameObject sender)
    {
        StaticVariables.HorseId--;
      
    }


    




	// Update is called once per frame
	void Update () {
        // Id 1 hides Backward, id 2 shows both arrows, and id 3 hides Forward. The camera heads
        // for z 267, 240 or 215 respectively.
        if (StaticVariables.HorseId == 1)
        {
            Backward.SetActive(false);
            // Lerp with deltaTime closes a fraction of the gap each frame; at 60 fps that is about
            // 1.7 % of the remaining distance.
            GameObject.Find("MainCamera").transform.localPosition = Vector3.Lerp(GameObject.Find("MainCamera").transform.localPosition, new Vector3(704.8f, 2.4f, 267), Time.deltaTime);
        }
        if (StaticVariables.HorseId == 2)
        {
            Forward.SetActive(true);
            Backward.SetActive(true);
            GameObject.Find("MainCamera").transform.localPosition = Vector3.Lerp(GameObject.Find("MainCamera").transform.localPosition, new Vector3(704.8f, 2.4f, 240), Time.deltaTime);
        }
        if (StaticVariables.HorseId == 3)
        {
            Forward.SetActive(false);
            GameObject.Find("MainCamera").transform.localPosition = Vector3.Lerp(GameObject.Find("MainCamera").transform.localPosition, new Vector3(704.8f, 2.4f, 215), Time.deltaTime);
        }
	}
}
