/*
 * Plays the Aries completion sequence. Two animated models fade in while sliding forward, switch
 * to idle, and fade out. After the stars and lines are hidden, the static constellation and the
 * label fade in. Start looks up the children by name, exposes the static object as staticObjBase
 * and hides all three. Finish runs the base notification first and then the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Game;
using UnityEngine;

public class AriesGame : BaseGameFrame
{

	private Animation ariesAnim1;

	private Animation ariesAnim2;

	private GameObject ariesStatic;

	protected override void Start()
	{
		base.Start();
		this.ariesAnim1 = this.transform.Find("Aries_ami1").GetComponent<Animation>();
		this.ariesAnim2 = this.transform.Find("Aries_ami2").GetComponent<Animation>();
		ariesStatic = this.transform.Find("constellation_taurus_001").gameObject;
		staticObjBase = ariesStatic;
		ariesStatic.SetActive(false);
		this.ariesAnim1.gameObject.SetActive(false);
		this.ariesAnim2.gameObject.SetActive(false);
	}

	private void Update()
	{

	}

	public override void Finish()
	{
		base.Finish();
		StartCoroutine(FinishEffect());
	}

	private IEnumerator FinishEffect()
	{
		SoundManager.Instance.PlayAppearAudio();
		this.ariesAnim1.gameObject.SetActive(true);
		this.ariesAnim2.gameObject.SetActive(true);
		StartCoroutine(AlphaChangeEffectCoroutine(ariesAnim1.GetComponentInChildren<Renderer>(), 0, 1, 1,null));
		StartCoroutine(AlphaChangeEffectCoroutine(ariesAnim2.GetComponentInChildren<Renderer>(), 0, 1, 1,null));
		// The fades started above are not awaited, so they run during this slide. At 200 units per
		// second for 2.2 seconds, each model moves about 440 units along its own forward axis,
		// driven by frame time.
		float timeCount = 0;
		while (timeCount < 2.2f)
		{
			ariesAnim1.transform.Translate(Vector3.forward * Time.deltaTime * 200);
			ariesAnim2.transform.Translate(Vector3.forward * Time.deltaTime * 200);
			timeCount += Time.deltaTime;
			yield return null;
		}
		this.ariesAnim1.CrossFade("idle");
		this.ariesAnim2.CrossFade("idle");
		yield return new WaitForSeconds(1.4f);
		SoundManager.Instance.PlaySoundWithID(2);
		yield return new WaitForSeconds(0.6f);
		StartCoroutine(AlphaChangeEffectCoroutine(ariesAnim1.GetComponentInChildren<Renderer>(), 1, 0, 1,null));
		StartCoroutine(AlphaChangeEffectCoroutine(ariesAnim2.GetComponentInChildren<Renderer>(), 1, 0, 1,null));
		// This one-second wait matches the one-second fade-outs started just before, so the static
		// object appears only after the models have turned transparent.
		yield return new WaitForSeconds(1);
		SoundManager.Instance.PlayAppearAudio();
		HideAllStar();
		if (label != null)
		{
			label.gameObject.SetActive(true);
			StartCoroutine(AlphaChangeEffectCoroutine(label,0,1,3,null));	
		} 
		ariesStatic.SetActive(true);
		StartCoroutine(AlphaChangeEffectCoroutine(ariesStatic.GetComponentInChildren<Renderer>(),0,1,1,null));
		yield return new WaitForSeconds(1);
	
	}
}
