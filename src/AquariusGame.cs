/*
 * Plays the Aquarius completion sequence once the frame reports all its balls done. The moving
 * model fades in, animates, and fades out. Then the static constellation image and the label fade
 * in. Start hides both models and passes the static one to the base class through staticObjBase.
 * Finish notifies the game manager through the base before it starts the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Game;
using UnityEngine;

public class AquariusGame : BaseGameFrame
{
	public GameObject aquariusMoveObj ;

	public GameObject aquariusStaticObj ;

	private Animator aquariusAnim ;

	protected override void Start()
	{
		base.Start();
		aquariusMoveObj.SetActive(false);
		aquariusStaticObj.SetActive(false);
		staticObjBase = aquariusStaticObj;
		aquariusAnim = aquariusMoveObj.GetComponent<Animator>();
	}

	public override void Finish()
	{
		base.Finish();
		StartCoroutine(FinishEffect());
	}

	private IEnumerator FinishEffect()
	{
		SoundManager.Instance.PlayAppearAudio();
		Renderer rendererCom = aquariusMoveObj.transform.Find("polySurface71").GetComponent<Renderer>();
		aquariusMoveObj.SetActive(true);
		// Each awaited fade lasts 3 seconds, so the whole sequence takes about 3 + 3 + 10 + 3 + 3
		// = 22 seconds.
		yield return StartCoroutine(AlphaChangeEffectCoroutine(rendererCom,0,1,3,null));

		yield return new WaitForSeconds(3);
		this.aquariusAnim.CrossFade("Take 001",0.05f);
		yield return new WaitForSeconds(10);

		this.HideAllStar();
		yield return StartCoroutine(AlphaChangeEffectCoroutine(rendererCom,1,0,3,null));

		SoundManager.Instance.PlayAppearAudio();
		this.aquariusStaticObj.SetActive(true);
		if (label != null)
		{
			label.gameObject.SetActive(true);
			StartCoroutine(AlphaChangeEffectCoroutine(label,0,1,3,null));	
		} 
		yield return StartCoroutine(AlphaChangeEffectCoroutine(this.aquariusStaticObj.GetComponent<Renderer>(),0,1,3,null));	
	}

	private void Update()
	{

	}
}
