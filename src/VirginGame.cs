/*
 * Hides the assigned animated and static objects at start and registers the static one as
 * staticObjBase. After the base Finish, a coroutine fades the animated model in over 3 seconds,
 * holds it 5 seconds and fades it out. It then calls HideAllStar and fades in the label and the
 * static constellation.
 */
using UnityEngine;
using System.Collections;

public class VirginGame : BaseGameFrame {

	public GameObject moveObj;
	public GameObject staticObj;

	// Use this for initialization
	protected override void Start () {
		base.Start ();
		moveObj.SetActive (false);
		staticObj.SetActive (false);
		staticObjBase = staticObj;
	}

	public override void Finish(){
		base.Finish ();
		StartCoroutine (FinishEffect ());
	}

	private IEnumerator FinishEffect(){
		SoundManager.Instance.PlayAppearAudio ();
		moveObj.SetActive (true);
		Renderer renderer = moveObj.transform.Find ("polySurface81").GetComponent<Renderer> ();
		yield return StartCoroutine (AlphaChangeEffectCoroutine ( renderer, 0.0f, 1.0f, 3.0f));
		yield return new WaitForSeconds (5.0f);
		yield return StartCoroutine (AlphaChangeEffectCoroutine ( renderer, 1.0f, 0.0f, 3.0f));
		SoundManager.Instance.PlayAppearAudio ();
		HideAllStar ();
		if (label != null) {
			label.gameObject.SetActive (true);
			// The label fade is not yielded, so it runs alongside the static object's fade rather
			// than before it.
			StartCoroutine (AlphaChangeEffectCoroutine (label, 0.0f, 1.0f, 3.0f));
		}
		staticObj.SetActive (true);
		yield return StartCoroutine (AlphaChangeEffectCoroutine ( staticObj.GetComponent<Renderer> (), 0.0f, 1.0f, 3.0f));
	}
}
