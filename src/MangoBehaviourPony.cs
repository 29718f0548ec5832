using UnityEngine;

/// <summary>
/// The pony's carrot: MangoBehaviour9 for the object tagged PlayerSide.
/// </summary>
public class MangoBehaviourPony : MonoBehaviour {

    private AudioScript mAudioScript;
    void Start()
    {
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
    }

	void OnTriggerEnter(Collider collide)
	{
        if (collide.gameObject.tag == "PlayerSide")
        {
			StaticVariables.CarrotCountPony += 1;
			mAudioScript.playMusic(11);
			Destroy(gameObject);
		}
	}

}
