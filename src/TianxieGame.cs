/*
 * Runs the finishing sequence for one constellation frame. Start finds the animated model and the
 * static constellation child, hides both and hands the static one to the base class as
 * staticObjBase. After the base Finish, a coroutine fades the model in, lets it idle, then walks
 * it along x while slowly turning it. It keeps moving while it fades out, then the model is
 * hidden, HideAllStar runs, and the label and static constellation fade in.
 */
using UnityEngine;
using System.Collections;

public class TianxieGame : BaseGameFrame {

	private GameObject tianxieMoveObj;
	private GameObject tianxieStaticObj;
	private Animation tianxieMoveAnim;

	// Use this for initialization
	protected override void Start () {
		base.Start ();
		tianxieMoveObj = transform.Find ("xiezi").gameObject;
		tianxieStaticObj = transform.Find ("constellation_xiezi_001").gameObject;
		tianxieMoveAnim = tianxieMoveObj.GetComponent<Animation>();
		tianxieMoveObj.SetActive (false);
		tianxieStaticObj.SetActive (false);
		staticObjBase = tianxieStaticObj;
	}

	public override void Finish(){
		base.Finish ();
		StartCoroutine (FinishEffect ());
	}

	private IEnumerator FinishEffect(){
		SoundManager.Instance.PlayAppearAudio ();
		Renderer rendererCom = tianxieMoveObj.transform.Find ("polySurface3").GetComponent<Renderer>();
		// The idle clip runs at half speed while the model fades in and during the 3-second hold.
		tianxieMoveAnim ["idle"].speed = 0.5f;
		tianxieMoveObj.SetActive (true);
		yield return StartCoroutine (AlphaChangeEffectCoroutine ( rendererCom, 0.0f, 1.0f, 3.0f));
		yield return new WaitForSeconds (3.0f);
		float timeCount = 0.0f;
		tianxieMoveAnim ["walk"].speed = 0.8f;
		tianxieMoveAnim.CrossFade ("walk");
		while (timeCount < 3.5f) {
			timeCount += Time.deltaTime;
			// The model moves 400 units per second along world x and turns 5 degrees per second
			// about z, so the 3.5-second walk covers about 1400 units and 17.5 degrees.
			tianxieMoveObj.transform.position += new Vector3 (Time.deltaTime * 400.0f, 0.0f, 0.0f);
			tianxieMoveObj.transform.localEulerAngles += new Vector3 (0.0f, 0.0f, -5.0f * Time.deltaTime);
			yield return null;
		}
		// This fade is not yielded, so it runs alongside the next 3-second loop and the model
		// keeps walking while it disappears.
		StartCoroutine (AlphaChangeEffectCoroutine ( rendererCom, 1.0f, 0.0f, 3.0f));
		timeCount = 0.0f;
		while (timeCount < 3.0f) {
			timeCount += Time.deltaTime;
			tianxieMoveObj.transform.position += new Vector3 (Time.deltaTime * 400.0f, 0.0f, 0.0f);
			tianxieMoveObj.transform.localEulerAngles += new Vector3 (0.0f, 0.0f, -5.0f * Time.deltaTime);
			yield return null;
		}
		tianxieMoveObj.SetActive (false);
		HideAllStar ();
		SoundManager.Instance.PlayAppearAudio ();
		tianxieStaticObj.SetActive (true);
		if (label != null) {
			label.gameObject.SetActive (true);
			StartCoroutine (AlphaChangeEffectCoroutine (label, 0.0f, 1.0f, 3.0f));
		}
		// The coroutine ends only once the static constellation finishes its 3-second fade-in.
		yield return StartCoroutine (AlphaChangeEffectCoroutine ( tianxieStaticObj.GetComponent<Renderer> (), 0.0f, 1.0f, 3.0f));
	}

	// Update is called once per frame
	void Update () {

	}
}
