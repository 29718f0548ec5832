/*
 * Handles the pause panel's buttons. Each button reference is optional and only wired when
 * assigned, so the script also works on panels that lack some buttons. Touch-down plays the click
 * sound. Touch-up goes to the main menu, hides the pause panel, or reloads the current scene.
 */
using UnityEngine;

public class PauseMenuButtons : MonoBehaviour
{

    public GameObject Restart;
    public GameObject MainMenuButton;
    public GameObject NotNowButton;
    public GameObject PauseObj;
    private AudioScript mAudioScript;

    void Start()
    {
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
        if(MainMenuButton != null)
        {
            MainMenuButton.GetComponent<DialogButton>().TouchDown_Click_Event += MainMenuClickListener;
            MainMenuButton.GetComponent<DialogButton>().TouchUp_Click_Event += MainMenuUpClickListener;

        }
        if (NotNowButton != null)
        {
            NotNowButton.GetComponent<DialogButton>().TouchDown_Click_Event += NotNowClickListener;
            NotNowButton.GetComponent<DialogButton>().TouchUp_Click_Event += NotNowUpClickListener;

        }
        if (Restart != null)
        {
            Restart.GetComponent<DialogButton>().TouchDown_Click_Event += RestartClickListener;
            Restart.GetComponent<DialogButton>().TouchUp_Click_Event += RestartUpClickListener;
        }

    }
		
    void MainMenuClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }

    void MainMenuUpClickListener(GameObject sender)
    {
        // game_Pause is a static field that survives scene loads, so it is cleared before leaving
        // the level.
        StaticVariables.game_Pause = false;
        Application.LoadLevel("MainMenuScene");
    }

    void NotNowClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }

    void NotNowUpClickListener(GameObject sender)
    {
        // Only the panel is hidden. game_Pause is not changed here.
        PauseObj.SetActive(false);
    }

    void RestartClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }

    void RestartUpClickListener(GameObject sender)
    {
        // Reloading by index rebuilds the scene, so MainScript's fields start fresh and its Start
        // calls StaticVariables.reset again.
        Application.LoadLevel(Application.loadedLevel);	
    }
}
