/*
 * Plays the Cancer completion sequence. The walking model fades in, walks left, fades out and is
 * hidden. Then the stars and lines are hidden and the static constellation and label fade in.
 * Start finds both children by name, exposes the static one as staticObjBase and hides them.
 * Finish notifies the base first.
 */
using System.Collections;
using System.Collections.Generic;
using Game;
using UnityEngine;

public class CancerGame : BaseGameFrame
{
	private GameObject cancerMoveObj;

	private GameObject cancerStaticObj;

	private Animation cancerMoveAnim;

	protected override void Start()
	{
		base.Start();
		cancerMoveObj = transform.Find("Cancer").gameObject;
		cancerMoveAnim = cancerMoveObj.GetComponent<Animation>();
		cancerStaticObj = transform.Find("constellation_cancer_001").gameObject;
		staticObjBase = cancerStaticObj;
		cancerMoveObj.SetActive(false);
		cancerStaticObj.SetActive(false);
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
		cancerMoveObj.SetActive(true);
		yield return StartCoroutine(AlphaChangeEffectCoroutine(cancerMoveObj.GetComponentInChildren<Renderer>(), 0 , 1 , 1 , null));
		yield return new WaitForSeconds(1.2f);
		cancerMoveAnim.CrossFade("walk", 0.7f);
		float timeCount = 0;
		// Once the 0.7-second cross-fade starts, the model moves left at 20 units per second for 6
		// seconds, about 120 units, measured by accumulated frame time.
		while (timeCount < 6)
		{
			cancerMoveObj.transform.Translate(20 * Time.deltaTime * Vector3.left);
			timeCount += Time.deltaTime;
			yield return null;
		}
		yield return StartCoroutine(AlphaChangeEffectCoroutine(cancerMoveObj.GetComponentInChildren<Renderer>(), 1 , 0 , 1 , null));
		cancerMoveObj.SetActive(false);
		HideAllStar();
		SoundManager.Instance.PlayAppearAudio();
		cancerStaticObj.SetActive(true);
		if (label != null)
		{
			label.gameObject.SetActive(true);
			StartCoroutine(AlphaChangeEffectCoroutine(label,0,1,3,null));	
		} 
		yield return StartCoroutine(AlphaChangeEffectCoroutine(cancerStaticObj.GetComponentInChildren<Renderer>(), 0 , 1 , 1 , null));
	}
}
