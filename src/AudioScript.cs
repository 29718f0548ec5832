using UnityEngine;

/// <summary>
/// Music and sounds through the HudCamera's AudioSource. Nothing starts while
/// StaticVariables.soundsEnabled is false.
/// </summary>
public class AudioScript : MonoBehaviour {

	public AudioClip BackgroundMusic;
	public AudioClip ButtonClick;
	// Effects by index; 11 is the carrot.
	public AudioClip[] Sounds;

	/// <summary>
	/// -1 starts the looping background music unless it is already playing, -2 stops it, and 0 or
	/// more plays that effect once.
	/// </summary>
	public void playMusic (int index) {
		if (index == -2) {
			audio.Stop();
		} else if (StaticVariables.soundsEnabled) {
			if (index >= 0) {
				audio.PlayOneShot(Sounds[index]);
			} else if (!audio.isPlaying) {
				audio.clip = BackgroundMusic;
				audio.loop = true;
				audio.Play();
			}
		}
	}

	public void playButtonClickSound () {
		if (StaticVariables.soundsEnabled)
			audio.PlayOneShot(ButtonClick);
	}
}
