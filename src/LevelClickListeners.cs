/*
 * Runs the level-select screen. Start makes sure at least one level is recorded as unlocked, then
 * uses the saved unlocked count to hide dark lock overlays and turn on colliders for the playable
 * bright buttons. It then wires a touch-down and touch-up handler onto each of the ten level
 * buttons and the back button. Touch-down gives click feedback, and touch-up does the navigation.
 * Each level's touch-up handler checks the saved unlocked count again, stores "SelectedLevel" and
 * loads that level's scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class LevelClickListeners : MonoBehaviour
{

    public GameObject Level1;
    public GameObject Level2;
    public GameObject Level3;
    public GameObject Level4;
    public GameObject Level5;
    public GameObject Level6;
    public GameObject Level7;
    public GameObject Level8;
    public GameObject Level9;
	public GameObject Level10;
    public GameObject Back;
    private AudioScript mAudioScript;

    void Start()
    {
		StartAppManager.ShowStartApp_Interstitial();
        // PlayerPrefs.GetInt returns 0 when the key has never been written, so on first launch
        // this is 0. It is turned into 1 and saved, which leaves level 1 playable.
        int count = PlayerPrefs.GetInt("UnlockedLevels");
        if (count == 0)
        {
            count = 1;
            PlayerPrefs.SetInt("UnlockedLevels", count);
        }

        GameObject DarkButtons = GameObject.Find("DarkButtons");
        // Child i of DarkButtons is the lock overlay for level i+1. With count 3, children 0 to 2
        // are hidden. The parent must have at least count children, or GetChild throws.
        for(int i=0 ;i<count ;i++){
            GameObject Object = DarkButtons.transform.GetChild(i).gameObject;
            if (i < count)
                Object.SetActive(false);

        }

        GameObject BrightButtons = GameObject.Find("BrightButtons");
        // Collider state is set for all MaxLevels children, not only the unlocked ones. For
        // example, count 3 enables children 0 to 2 and disables 3 onward. Each child needs a
        // BoxCollider, and child order must match level order.
        for (int i = 0; i < StaticVariables.MaxLevels; i++)
        {
            GameObject Object = BrightButtons.transform.GetChild(i).gameObject;
            if (i < count)
                Object.GetComponent<BoxCollider>().enabled = true;
            else
                Object.GetComponent<BoxCollider>().enabled = false;
        }

        // mAudioScript is assigned before any handler is subscribed because every touch-down
        // handler uses it.
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
        // Both events come from DialogButton. Down handlers only give feedback, and up handlers do
        // the scene change.
        Level1.GetComponent<DialogButton>().TouchDown_Click_Event += Level1ClickListener;
        Level1.GetComponent<DialogButton>().TouchUp_Click_Event += Level1UpClickListener;
        Level2.GetComponent<DialogButton>().TouchDown_Click_Event += Level2ClickListener;
        Level2.GetComponent<DialogButton>().TouchUp_Click_Event += Level2UpClickListener;
        Level3.GetComponent<DialogButton>().TouchDown_Click_Event += Level3ClickListener;
        Level3.GetComponent<DialogButton>().TouchUp_Click_Event += Level3UpClickListener;
        Level4.GetComponent<DialogButton>().TouchDown_Click_Event += Level4ClickListener;
        Level4.GetComponent<DialogButton>().TouchUp_Click_Event += Level4UpClickListener;
        Level5.GetComponent<DialogButton>().TouchDown_Click_Event += Level5ClickListener;
        Level5.GetComponent<DialogButton>().TouchUp_Click_Event += Level5UpClickListener;
        Level6.GetComponent<DialogButton>().TouchDown_Click_Event += Level6ClickListener;
        Level6.GetComponent<DialogButton>().TouchUp_Click_Event += Level6UpClickListener;
        Level7.GetComponent<DialogButton>().TouchDown_Click_Event += Level7ClickListener;
        Level7.GetComponent<DialogButton>().TouchUp_Click_Event += Level7UpClickListener;
        Level8.GetComponent<DialogButton>().TouchDown_Click_Event += Level8ClickListener;
        Level8.GetComponent<DialogButton>().TouchUp_Click_Event += Level8UpClickListener;
        Level9.GetComponent<DialogButton>().TouchDown_Click_Event += Level9ClickListener;
        Level9.GetComponent<DialogButton>().TouchUp_Click_Event += Level9UpClickListener;
		Level10.GetComponent<DialogButton>().TouchDown_Click_Event += Level10ClickListener;
		Level10.GetComponent<DialogButton>().TouchUp_Click_Event += Level10UpClickListener;

        Back.GetComponent<DialogButton>().TouchDown_Click_Event += BackClickListener;
        Back.GetComponent<DialogButton>().TouchUp_Click_Event += BackUpClickListener;
        mAudioScript.playMusic(-1);
    }

    void AddClickListenerToButton(GameObject button)
    {
        int count = PlayerPrefs.GetInt("UnlockedLevels");
    }

    /// <summary>
    /// Only level 1's touch-down handler writes "currentLevel". The other level buttons only play
    /// the click sound.
    /// </summary>
    void Level1ClickListener(GameObject sender)
    {
        PlayerPrefs.SetInt("currentLevel", 1);
        mAudioScript.playButtonClickSound();
    }

    void Level1UpClickListener(GameObject sender)
    {
        // The unlocked count is re-read here rather than relying on the collider state. So a
        // touch-up on a locked button still loads nothing. Level N needs a count of at least N.
        int count = PlayerPrefs.GetInt("UnlockedLevels");
        if (count < 1)
            return;

        // MainScript reads "SelectedLevel" on a win and adds one to it to decide which level to
        // unlock next.
        PlayerPrefs.SetInt("SelectedLevel", 1);
        // The scene name must match a scene included in the build.
        Application.LoadLevel("Level1");
    }

    void Level2ClickListener(GameObject sender)
    {
        
        mAudioScript.playButtonClickSound();
    }

    /// <summary>
    /// Same guard pattern with a threshold of 2. For example, a saved count of 1 returns here
    /// without loading.
    /// </summary>
    void Level2UpClickListener(GameObject sender)
    {
        int count = PlayerPrefs.GetInt("UnlockedLevels");
        if (count < 2)
            return;

        PlayerPrefs.SetInt("SelectedLevel", 2);
        Application.LoadLevel("Level2");
    }

    void Level3ClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }

    void Level3UpClickListener(GameObject sender)
    {
        int count = PlayerPrefs.GetInt("UnlockedLevels");
        if (count < 3)
            return;

        PlayerPrefs.SetInt("SelectedLevel", 3);
        Application.LoadLevel("Level3");
    }

    void Level4ClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }

    void Level4UpClickListener(GameObject sender)
    {
        int count = PlayerPrefs.GetInt("UnlockedLevels");
        if (count < 4)
            return;

        PlayerPrefs.SetInt("SelectedLevel", 4);
        Application.LoadLevel("Level4");
    }

    void Level5ClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }

    void Level5UpClickListener(GameObject sender)
    {
        int count = PlayerPrefs.GetInt("UnlockedLevels");
        if (count < 5)
            return;

        PlayerPrefs.SetInt("SelectedLevel", 5);
        Application.LoadLevel("Level5");
    }

    void Level6ClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }

    void Level6UpClickListener(GameObject sender)
    {
        int count = PlayerPrefs.GetInt("UnlockedLevels");
        if (count < 6)
            return;

        PlayerPrefs.SetInt("SelectedLevel", 6);
        Application.LoadLevel("Level6");
    }

    void Level7ClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }

    void Level7UpClickListener(GameObject sender)
    {
        int count = PlayerPrefs.GetInt("UnlockedLevels");
        if (count < 7)
            return;

        PlayerPrefs.SetInt("SelectedLevel", 7);
        Application.LoadLevel("Level7");
    }

    void Level8ClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }

    void Level8UpClickListener(GameObject sender)
    {
        int count = PlayerPrefs.GetInt("UnlockedLevels");
        if (count < 8)
            return;

        PlayerPrefs.SetInt("SelectedLevel", 8);
        Application.LoadLevel("Level8");
    }

    void Level9ClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }

    void Level9UpClickListener(GameObject sender)
    {
        int count = PlayerPrefs.GetInt("UnlockedLevels");
        if (count < 9)
            return;

        PlayerPrefs.SetInt("SelectedLevel", 9);
        Application.LoadLevel("Level9");
    }

	void Level10ClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	
	/// <summary>
	/// The last level needs all ten levels unlocked. MainScript only raises the count while the
	/// next level is within MaxLevels.
	/// </summary>
	void Level10UpClickListener(GameObject sender)
	{
		int count = PlayerPrefs.GetInt("UnlockedLevels");
		if (count < 10)
			return;

		PlayerPrefs.SetInt("SelectedLevel", 10);
		Application.LoadLevel("Level10");
	}

    void BackClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }

    /// <summary>
    /// Back leaves without touching any saved values.
    /// </summary>
    void BackUpClickListener(GameObject sender)
    {
        Application.LoadLevel("HorseSelection");
    }

}
