/*
 * Plays a four-second splash screen on an opaque black backdrop. The title and content fade in
 * during the first second and stay fully visible until three seconds. Everything then fades out
 * during the fourth second, after which the object destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenScreen : MonoBehaviour {

	public RawImage image;
	public Text title;
	public Text content;

	private float timeCount = 0.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (timeCount <= 1.0f) {
			image.color = new Color (0.0f, 0.0f, 0.0f, 1.0f);
			title.color = new Color (1.0f, 1.0f, 1.0f, timeCount);
			content.color = new Color (1.0f, 1.0f, 1.0f, timeCount);
		}else if (timeCount < 3.0f) {
			image.color = new Color (0.0f, 0.0f, 0.0f, 1.0f);
			title.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			content.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		}else if (timeCount <= 4.0f) {
			// Alpha falls linearly from 1 at three seconds to 0 at four; at 3.5 seconds it is 0.5.
			image.color = new Color (0.0f, 0.0f, 0.0f, (4.0f - timeCount));
			title.color = new Color (1.0f, 1.0f, 1.0f, (4.0f - timeCount));
			content.color = new Color (1.0f, 1.0f, 1.0f, (4.0f - timeCount));
		}else {
			Destroy (gameObject);
		}
		timeCount += Time.deltaTime;
	}
}
