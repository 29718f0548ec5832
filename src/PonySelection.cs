/*
 * Runs the pony selection screen. Start wires four DialogButtons so that each press plays a click
 * sound and each release acts: Back loads the main menu, Select loads HorseSelection, and the
 * arrows change StaticVariables.PonyId. Update shows or hides the arrows for the first and last id
 * and eases MainCamera toward a fixed position for each id.
 */
using UnityEngine;

public class PonySelection : MonoBehaviour {
	public GameObject Back;
	public GameObject Select;
	public GameObject Forward;
	public GameObject Backward;
	private AudioScript mAudioScript;

	// Use this for initialization
	void Start () {
		Back.GetComponent<DialogButton>().TouchDown_Click_Event+=BackClickListener;
		Back.GetComponent<DialogButton>().TouchUp_Click_Event+=BackUpClickListener;
		Select.GetComponent<DialogButton>().TouchDown_Click_Event+=SelectClickListener;
		Select.GetComponent<DialogButton>().TouchUp_Click_Event+=SelectUpClickListener;
		Forward.GetComponent<DialogButton>().TouchDown_Click_Event+=ForwardClickListener;
		Forward.GetComponent<DialogButton>().TouchUp_Click_Event+=ForwardUpClickListener;
		Backward.GetComponent<DialogButton>().TouchDown_Click_Event+=BackwardClickListener;
		Backward.GetComponent<DialogButton>().TouchUp_Click_Event+=BackwardUpClickListener;
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioScript> ();
		mAudioScript.playMusic(-1);
	}
	void BackClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound ();
	}
	void BackUpClickListener(GameObject sender)
	{
		
		Application.LoadLevel("MainMenuScene");		
	}
	void SelectClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound ();
	}
	void SelectUpClickListener(GameObject sender)
	{
		
		Application.LoadLevel("HorseSelection");		
	}
	void ForwardClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound ();
	}
	void ForwardUpClickListener(GameObject sender)
	{
		// There is no bound check here; Update hides Forward at id 4 and Backward at id 1.
		StaticVariables.PonyId++;		
	}
	void BackwardClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound ();
	}
	void BackwardUpClickListener(GameObject sender)
	{
		StaticVariables.PonyId--;		
	}

	void Update () {
		// Ids 1 to 4 aim the camera at z 308, 282, 257 and 230. Any other id matches no branch, so
		// the camera stops moving.
		if (StaticVariables.PonyId == 1)
		{
			// Only Backward is hidden here; the id 2 branch shows it again.
			Backward.SetActive(false);
			// A Lerp by Time.deltaTime covers that fraction of the remaining gap each frame, about
			// 1/60 at 60 fps, so the camera slows as it nears the target.
			GameObject.Find ("MainCamera").transform.localPosition = Vector3.Lerp (GameObject.Find ("MainCamera").transform.localPosition,new Vector3(716,2.27F,308),Time.deltaTime);
		}
		if (StaticVariables.PonyId == 2)
		{
			Forward.SetActive(true);
			Backward.SetActive(true);
			GameObject.Find ("MainCamera").transform.localPosition = Vector3.Lerp (GameObject.Find ("MainCamera").transform.localPosition,new Vector3(716,2.27F,282),Time.deltaTime);
		}
		if (StaticVariables.PonyId == 3)
		{
			Forward.SetActive(true);
			Backward.SetActive(true);
			GameObject.Find ("MainCamera").transform.localPosition = Vector3.Lerp (GameObject.Find ("MainCamera").transform.localPosition,new Vector3(716,2.27F,257),Time.deltaTime);
		}
		if (StaticVariables.PonyId == 4)
		{
			Forward.SetActive(false);
			GameObject.Find ("MainCamera").transform.localPosition = Vector3.Lerp (GameObject.Find ("MainCamera").transform.localPosition,new Vector3(716,2.27F,230),Time.deltaTime);
		}
	}
}
