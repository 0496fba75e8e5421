/*
 * While the pointer is over the object, grows it from scale 3 to 4 and records from the
 * microphone. On exit it shrinks back, stops recording and plays the clip back.
 */
using UnityEngine;

public class RecordFunction : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}

	void OnPointerEnter ()
	{
		transform.localScale = new Vector3 (4.0f, 4.0f, 4.0f);
		SoundManager.Instance.BeginRecordAudioClip ();
	}

	void OnPointerExit ()
	{
		transform.localScale = new Vector3 (3.0f, 3.0f, 3.0f);
		SoundManager.Instance.StopRecordAudioClip ();
		SoundManager.Instance.PlayRecordAudioClip ();
	}

}
