/*
 * Plays the whale completion sequence. The whale fades in and makes two jumps, with a splash
 * effect moved to two fixed positions. Then it disappears while the static constellation and the
 * label fade in. Start finds the children by name and hides the constellation, and Init hides the
 * whale and splash. Finish notifies the base first.
 */
using System.Collections;
using System.Collections.Generic;
using Game;
using UnityEngine;

public class FishGame : BaseGameFrame
{
	private GameObject whaleObj;

	private Animation whaleAnim;

	private Renderer whaleRenderer;

	private GameObject seaSpotObj;

	private GameObject starImageObj;

	protected override void Start()
	{
		base.Start();
		whaleObj = transform.Find("whale_star").gameObject;
		whaleAnim = whaleObj.GetComponent<Animation>();
		whaleRenderer = whaleObj.transform.Find("polySurface1").GetComponentInChildren<Renderer>();
		seaSpotObj = transform.Find("sea_spot").gameObject;
		starImageObj = transform.Find("constellation_jingyu_001").gameObject;

		starImageObj.SetActive(false);
		staticObjBase = starImageObj;
		Init();
	}

	private void Update()
	{

	}

	private void Init()
	{
		whaleObj.SetActive(false);
		seaSpotObj.SetActive(false);
	}


	public override void Finish()
	{
		base.Finish();
		StartCoroutine(FinishEffect());
	}

	private IEnumerator FinishEffect()
	{
		whaleObj.SetActive(true);
		Material[] materials = this.whaleRenderer.materials;
		int length = materials.Length;
		this.whaleAnim.Stop();
		SoundManager.Instance.PlayAppearAudio();
		for (int i = 0; i < length; i++)
		{
			materials[i].color = new Vector4(materials[i].color.r, materials[i].color.g, materials[i].color.b, 0);
		}
		// The whale's materials start at alpha 0 and rise by frame time, so the fade-in takes
		// about one second.
		while (materials[0].color.a < 1)
		{
			for (int i = 0; i < length; i++)
			{
				materials[i].color = new Vector4(materials[i].color.r, materials[i].color.g, materials[i].color.b,
					materials[i].color.a + Time.deltaTime);
			}
			yield return null;
		}
		this.whaleAnim.CrossFade("jump_ready",0.3f);
		// After the fade, sounds and splashes follow a fixed timeline of 2 + 4 + 2.2 + 0.5 + 3.5 =
		// 12.2 seconds.
		yield return new WaitForSeconds(2f);

		SoundManager.Instance.PlaySoundWithID(0);
		this.whaleAnim.CrossFade("jump",0.3f);
		seaSpotObj.transform.localPosition = new Vector3(-236f, -700f, 1088f);
		seaSpotObj.SetActive(true);
		yield return new WaitForSeconds(4f);
		seaSpotObj.SetActive(false);
		
		yield return new WaitForSeconds(2.2f);
		seaSpotObj.transform.localPosition = new Vector3(744,-215f, 158f);
		seaSpotObj.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		SoundManager.Instance.PlaySoundWithID(0);
		yield return new WaitForSeconds(3.5f);
		seaSpotObj.SetActive(false);

		whaleObj.SetActive(false);
		// The constellation is activated before its fade starts. StartCoroutine sets its alpha to
		// 0 in this same frame, so it never shows fully opaque first.
		this.starImageObj.SetActive(true);
		HideAllStar();
		if (label != null)
		{
			label.gameObject.SetActive(true);
			StartCoroutine(AlphaChangeEffectCoroutine(label,0,1,3,null));	
		}
		SoundManager.Instance.PlayAppearAudio();
		yield return StartCoroutine(AlphaChangeEffectCoroutine(starImageObj.GetComponent<Renderer>(), 0 , 1, 5, null));
	}
}
