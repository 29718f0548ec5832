using UnityEngine;

/// <summary>
/// A touchable button. Touch down and touch up each raise their event with this button's
/// gameObject as the sender.
/// </summary>
public class DialogButton : MonoBehaviour {

	public event System.Action<GameObject> TouchDown_Click_Event;
	public event System.Action<GameObject> TouchUp_Click_Event;

	void OnMouseDown () {
		if (TouchDown_Click_Event != null)
			TouchDown_Click_Event(gameObject);
	}

	void OnMouseUp () {
		if (TouchUp_Click_Event != null)
			TouchUp_Click_Event(gameObject);
	}
}
