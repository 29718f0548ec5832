/*
 * Handles the pony's jump and pause input and keeps the HUD in step with the pause screen. Awake
 * sets the pony's texture from StaticVariables.PonyId. Start hooks up the jump and pause
 * DialogButton events and starts music through the AudioScript on "HudCamera". A jump, from the
 * button or the space key, runs only when the shared StaticVariables flags allow it. It locks the
 * jump button, and a coroutine unlocks it and returns to Idle shortly before the clip ends. Update
 * shows or hides the controls, pause and jump buttons each frame, depending on whether PauseObj is
 * active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClickListeners : MonoBehaviour {

    /// <summary>
    /// Set when a jump starts; cleared by Update on the next frame or by JumpContinue.
    /// </summary>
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
        // Jumping fires on touch down, but pausing is split: the click sound plays on touch down
        // and the pause itself happens on touch up.
        JumpButton.GetComponent<DialogButton>().TouchDown_Click_Event += JumpButtonClickListener;
        Pause.GetComponent<DialogButton>().TouchDown_Click_Event += PauseClickListener;
        Pause.GetComponent<DialogButton>().TouchUp_Click_Event += PauseUpClickListener;

        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript> ();
        mAudioScript.playMusic (-1);

    }




    /// <summary>
    /// Ends a jump: clears the shared jump flag, re-enables the button's collider so it can be
    /// pressed again, and returns to Idle. JumpContinue calls it.
    /// </summary>
    public void JumpAnimStop()
    {
        StaticVariables.isHorseAnimatingJumporRearUp = false;
        JumpButton.GetComponent<BoxCollider>().enabled = true;
        gameObject.animation.Play("Idle");
    }

    IEnumerator JumpContinue()
    {
        // Waits for the Jump state's reported length minus 0.2 seconds; for example, a 1.0 s clip
        // hands back control at 0.8 s.
        yield return new WaitForSeconds(animation["Jump"].length - 0.2f);
        JumpAnimStop();
        isjumped = false;
    }

    public void  JumpButtonClickListener(GameObject Sender){

        // A press is ignored unless the horse is moving, the stand animation is not running and
        // the game is not paused.
        if (!StaticVariables.isStandAnimRunning && StaticVariables.isHorseMoving && !StaticVariables.game_Pause)
        {
            StaticVariables.isHorseAnimatingJumporRearUp = true;
            // Stop halts every playing clip first, so Jump starts alone rather than alongside the
            // current clip.
            animation.Stop();
            animation["Jump"].speed = 1.3f;
            animation.Play("Jump");
            // Turning off the collider blocks repeat presses until JumpAnimStop turns it back on.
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
    /// On release, this shows the interstitial, puts the player in Idle and activates PauseObj; the
    /// next Update then hides the controls.
    /// </summary>
    void PauseUpClickListener(GameObject sender)
    {
        StartAppManager.ShowStartApp_Interstitial();
        player.animation.Play("Idle");
        PauseObj.SetActive(true);


    }

    // Update is called once per frame
    void Update () {

        if (isjumped)
        {
            isjumped = false;
        }
        // The space key goes through the same JumpButtonClickListener checks as a button press.
        if (Input.GetKeyDown("space")) {
            if (!animation.IsPlaying("Jump")) {
                isjumped = true;

            }
            JumpButtonClickListener(JumpButton);
            isJoyStickTouched = true;
        }


        // Checked every frame, so the HUD follows PauseObj whatever code switches it on or off.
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
        // The texture goes on the first child's renderer. PonyId values 1 to 4 each load their own
        // texture; any other value leaves the material unchanged.
        GameObject ponyMesh = transform.GetChild(0).gameObject;
        if (StaticVariables.PonyId == 1)
        {
            ponyMesh.transform.renderer.material.mainTexture = (Texture)Resources.Load("ponyTexture_01", typeof(Texture));
        }
        if (StaticVariables.PonyId == 2)
        {
			ponyMesh.transform.renderer.material.mainTexture = (Texture)Resources.Load("ponyTexture_02", typeof(Texture));
        }
        if (StaticVariables.PonyId == 3)
        {
			ponyMesh.transform.renderer.material.mainTexture = (Texture)Resources.Load("ponyTexture_03", typeof(Texture));
        }
        if (StaticVariables.PonyId == 4)
        {
			ponyMesh.transform.renderer.material.mainTexture = (Texture)Resources.Load("ponyTexture_04", typeof(Texture));
        }
    }

}
