/*
 * Acts as a horse pickup: when an object tagged "PlayerSideHorse" enters its trigger, it adds one
 * to the horse's carrot count, plays a sound and destroys itself.
 */
using UnityEngine;

public class MangoBehaviour9 : MonoBehaviour {
 
    private AudioScript mAudioScript;
    void Start()
    {
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
    }

	void OnTriggerEnter(Collider collide)
	{
        if (collide.gameObject.tag == "PlayerSideHorse")
        {
			StaticVariables.CarrotCountHorse += 1;
			mAudioScript.playMusic(11);
			Destroy(gameObject);
		}
	}
	
}
