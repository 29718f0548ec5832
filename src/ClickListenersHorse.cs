/*
 * Does the same jump, pause and HUD handling as the pony version, but for the horse. Awake picks
 * one of three textures from StaticVariables.HorseId. Jumps are still gated by the shared
 * StaticVariables flags, and the button is locked until a coroutine ends the jump. This version
 * hands control back 0.3 s before the Jump clip ends, and its pause release does not switch the
 * player to Idle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClickListenersHorse : MonoBehaviour {

	private bool isjumped;
	public Transform player;
	int JumpAudioCount=0;
	
	public bool isJoyStickTouched;
	public float speed;
	public GameObject JumpButton;
	public GameObject Controls;
	public GameObject Pause;
	public GameObject PauseObj;
	public GameObject MainCamera;
	CharacterController controller;
	private Vector3 mainCameraActualPosition;
	AudioScript mAudioScript;
	
	// Use this for initialization
	void Start () {
		
		controller = transform.GetComponent<CharacterController>();
		JumpButton.GetComponent<DialogButton>().TouchDown_Click_Event += JumpButtonClickListener;
		Pause.GetComponent<DialogButton>().TouchDown_Click_Event += PauseClickListener;
		Pause.GetComponent<DialogButton>().TouchUp_Click_Event += PauseUpClickListener;

		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript> ();
		mAudioScript.playMusic (-1);
	}
	
	
	
	
	public void JumpAnimStop()
	{
		StaticVariables.isHorseAnimatingJumporRearUp = false;
		JumpButton.GetComponent<BoxCollider>().enabled = true;
		gameObject.animation.Play("Idle");
	}
	
	IEnumerator JumpContinue()
	{
		// Ends 0.3 s before the reported clip length; a 1.0 s clip returns to Idle at 0.7 s.
		yield return new WaitForSeconds(animation["Jump"].length - 0.3f);
		JumpAnimStop();
		isjumped = false;
	}
	
	public void  JumpButtonClickListener(GameObject Sender){
		
		// Jumps only while moving, outside the stand animation and when not paused; other presses
		// do nothing.
		if (!StaticVariables.isStandAnimRunning && StaticVariables.isHorseMoving && !StaticVariables.game_Pause)
		{
			StaticVariables.isHorseAnimatingJumporRearUp = true;
			animation.Stop();
			animation["Jump"].speed = 1.3f;
			animation.Play("Jump");
			// The collider stays off until JumpAnimStop, so a held or repeated press cannot
			// restart the jump.
			JumpButton.GetComponent<BoxCollider>().enabled = false;
			isjumped = true;
			StartCoroutine(JumpContinue());
		}
	}
	
	
	
	void PauseClickListener(GameObject sender)
	{
		
		mAudioScript.playButtonClickSound();
		
	}
	
	/// <summary>
	/// Activating PauseObj is enough to pause the HUD, because Update hides Controls, Pause and
	/// JumpButton on the next frame.
	/// </summary>
	void PauseUpClickListener(GameObject sender)
	{
		StartAppManager.ShowStartApp_Interstitial();
		PauseObj.SetActive(true);
		
		
	}
	
	// Update is called once per frame
	void Update () {

		if (isjumped)
		{
			isjumped = false;
		}
		if (Input.GetKeyDown("space")) {
			if (!animation.IsPlaying("Jump")) {
				isjumped = true;
				
			}
			JumpButtonClickListener(JumpButton);
			isJoyStickTouched = true;
		}
		
		
		// Runs every frame, so closing PauseObj from anywhere brings the buttons back.
		if (PauseObj.activeInHierarchy)
		{
			Controls.SetActive(false);
			Pause.SetActive(false);
			JumpButton.SetActive(false);
		}
		
		else if (!PauseObj.activeInHierarchy)
		{
			Controls.SetActive(true);
			Pause.SetActive(true);
			JumpButton.SetActive(true);
		}
		
	}
	
	
	void Awake()
	{
		// HorseId values 1 to 3 pick a texture for the first child's renderer; other values keep
		// the default material.
		GameObject horseMesh = transform.GetChild(0).gameObject;
		if (StaticVariables.HorseId == 1)
		{
			horseMesh.transform.renderer.material.mainTexture = (Texture)Resources.Load("horseTexture_00", typeof(Texture));
		}
		if (StaticVariables.HorseId == 2)
		{
			horseMesh.transform.renderer.material.mainTexture = (Texture)Resources.Load("horseTexture_01", typeof(Texture));
		}
		if (StaticVariables.HorseId == 3)
		{
			horseMesh.transform.renderer.material.mainTexture = (Texture)Resources.Load("horseTexture_02", typeof(Texture));
		}

	}
	
}
