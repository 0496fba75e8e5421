/*
 * Plays the deer completion sequence. A star burst and the moving deer fade in, the deer idles and
 * then runs for 25 seconds, and then it fades out. The static deer, the label and a second burst
 * appear, and then the restart control is shown. Start finds the children by name, hides them and
 * exposes lu_static as staticObjBase. Finish notifies the base first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game;
using UnityEngine;
using Random = System.Random;

public class DeerGame : BaseGameFrame
{

	private GameObject lu_static;

	private GameObject lu_move;

	private GameObject starExplode;

	private Animation lu_moveAni;

	#region MonoBehaviour

	protected override void Start()
	{
		base.Start();
		lu_static = transform.Find("lu_static").gameObject;
		lu_move = transform.Find("lu_move").gameObject;
		this.lu_moveAni = this.lu_move.transform.Find("lu_star").GetComponent<Animation>();
		starExplode = transform.Find("star_explode").gameObject;
		lu_static.SetActive(false);
		lu_move.SetActive(false);
		starExplode.SetActive(false);
		staticObjBase = lu_static;
	}

	private void Update()
	{
	}

	#endregion

	private void Init()
	{
		lu_static.SetActive(false);
		lu_move.SetActive(false);
		starExplode.SetActive(false);
	}


	public override void Finish()
	{
		base.Finish();
		StartCoroutine(DeerFinish());
	}

	private IEnumerator DeerFinish()
	{
		starExplode.SetActive(true);
		this.lu_move.SetActive(true);
		Renderer rendererComponent = this.lu_move.GetComponentInChildren<Renderer>();
		Material[] materials = rendererComponent.materials;
		int length = materials.Length;
		lu_moveAni.Stop();
		SoundManager.Instance.PlayAppearAudio();
		for (int i = 0; i < length; i++)
		{
			materials[i].color = new Vector4(materials[i].color.r, materials[i].color.g, materials[i].color.b, 0);
		}
		// Alpha rises from 0 by frame time, so the fade-in takes about one second. Only the first
		// material is tested, since all materials start at 0 and rise together.
		while (materials[0].color.a < 1)
		{
			for (int i = 0; i < length; i++)
			{
				materials[i].color = new Vector4(materials[i].color.r, materials[i].color.g, materials[i].color.b,
					materials[i].color.a + Time.deltaTime);
			}
			yield return null;
		}
		lu_moveAni.Play("idle");
		yield return new WaitForSeconds(1f);
		this.starExplode.SetActive(false);
		yield return new WaitForSeconds(2f);
		lu_moveAni.CrossFade("run", 0.3f);
		(lu_move.GetComponent("SM_rotateThis") as MonoBehaviour).enabled = true;
		yield return new WaitForSeconds(25);
		while (materials[0].color.a > 0)
		{
			for (int i = 0; i < length; i++)
			{
				materials[i].color = new Vector4(materials[i].color.r, materials[i].color.g, materials[i].color.b,
					materials[i].color.a - Time.deltaTime);
			}
			yield return null;
		}
		this.lu_move.SetActive(false);
		SoundManager.Instance.PlayAppearAudio();
		starExplode.SetActive(true);
		HideAllStar();
		lu_static.GetComponent<AppearInTime>().Init();
		lu_static.SetActive(true);
		if (label != null)
		{
			label.gameObject.SetActive(true);
			StartCoroutine(AlphaChangeEffectCoroutine(label,0,1,3,null));	
		} 
		// This 2-second fade is not awaited. The 2-second wait below covers it before the burst is
		// hidden and Restart is shown.
		StartCoroutine(this.AlphaChangeEffectCoroutine(lu_static.GetComponent<Renderer>(), 0, 1, 2,null));
		yield return new WaitForSeconds(2f);
		this.starExplode.SetActive(false);
		Game.Restart.Instance.gameObject.SetActive(true);
	}
}
