/*
 * Shared base for each constellation frame. It counts activated balls and calls Finish when the
 * count is reached, hides stars and lines, fades renderers and text, and rebuilds itself on
 * restart. Start registers the frame with the parent GameManager and stores an inactive clone of
 * the whole object as a template. Restart later instantiates that template and destroys the
 * current frame. Subclasses override Start and Finish, call the base versions first, and drive
 * their sequences with the alpha-fade coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

public class BaseGameFrame : MonoBehaviour
{
	public int curActiveCount;

    private GameManager gameManager;

	private GameObject restartObj;

	public List<BallFunction> ballFunctionList = new List<BallFunction>();

	public List<GameObject> lineList = new List<GameObject>();


	public InputField label;

	public GameObject staticObjBase;


	public RandomCreate randomCreate;



    public String customString;
   
	protected virtual void Start()
	{
		gameManager = transform.parent.GetComponent<GameManager>();
		if (gameManager != null)
		{
			gameManager.baseGameFrameList.Add(this);

			// The clone is made before a subclass Start hides its children. It is deactivated at
			// once, so its own Start does not run until Restart activates a copy.
			if (restartObj == null)
			{
				restartObj = Instantiate(gameObject);
				restartObj.transform.parent = this.transform.parent;
				restartObj.transform.position = transform.position;
				restartObj.GetComponent<BaseGameFrame>().ballFunctionList.Clear();
				restartObj.SetActive(false);
			}
		}

		if (label != null)
		{
			label.gameObject.SetActive(false);
		}
	}

	public virtual bool IsAllFinish()
	{
		// Finish fires when the count equals one less than the list size. With 5 balls it fires on
		// the fourth call to AddCurActiveCount, and later calls pass that value without firing
		// again.
		return curActiveCount == ballFunctionList.Count - 1;
	}

	public virtual void AddCurActiveCount()
	{
		this.curActiveCount++;
		if (IsAllFinish())
		{
			this.Finish();
		}
	}



	public void HideAllStar()
	{
		for (int i = 0; i < ballFunctionList.Count; i++)
		{
			ballFunctionList[i].transform.parent.gameObject.SetActive(false);
		}
		for (int j = 0; j < lineList.Count; j++)
		{
			lineList[j].SetActive(false);
		}
	}


	public virtual void Finish()
	{
		GameManager.Instance.FinishOneGame();
	}


	public void AlphaChangeEffect(Renderer renderer , float beginAlpha , float endAlpha , float time , AlphaChangeEffectCallBack callBack = null)
	{
		StartCoroutine(AlphaChangeEffectCoroutine(renderer,beginAlpha,endAlpha,time,callBack));
	}

	public delegate void AlphaChangeEffectCallBack();


	public virtual void Restart()
	{
		GameObject gameObj = Instantiate(restartObj);
		// The restartObj field is private, so Instantiate does not copy it and the new frame
		// receives the template here. The new frame's Start then sees a non-null template and does
		// not make another one.
		gameObj.GetComponent<BaseGameFrame>().restartObj = this.restartObj;
		gameObj.transform.parent = transform.parent;
		gameObj.SetActive(true);
		gameObj.transform.position = transform.position;
		gameObj.GetComponent<BaseGameFrame>().label.enabled = false;
		gameObj.GetComponent<BaseGameFrame>().label.placeholder.gameObject.SetActive(false);
		Destroy(this.gameObject);
	}


	protected IEnumerator  AlphaChangeEffectCoroutine(Text text, float beginAlpha, float endAlpha, float time, AlphaChangeEffectCallBack callBack = null)
	{	
		float curAlpha = beginAlpha;
		float curTime = 0;
		float rate = curTime / time;

		text.color = new Vector4(text.color.r, text.color.g, text.color.b,
		    curAlpha);

		// The alpha is lerped by elapsed time over total time, and Mathf.Lerp clamps the rate to
		// 1, so the last frame lands exactly on endAlpha and ends the loop. With time 3 at 60
		// frames per second that takes about 180 frames. Equal alphas take the else branch and
		// fire the callback without waiting.
		if (endAlpha - beginAlpha > 0)
		{
			while (curAlpha < endAlpha)
			{			
				curTime += Time.deltaTime;
				rate = curTime / time;	

				curAlpha = Mathf.Lerp(beginAlpha, endAlpha, rate);
				text.color = new Vector4(text.color.r, text.color.g, text.color.b,
				    curAlpha);
				yield return null;
			}
			// The callback runs on the frame after the final alpha is applied, because the loop
			// yields once more before it checks its condition again.
			if (callBack != null)
			{
				callBack();
			}	
		}
		else
		{
			while (curAlpha > endAlpha)
			{
				curTime += Time.deltaTime;
				rate = curTime / time;	

				curAlpha = Mathf.Lerp(beginAlpha, endAlpha, rate);
				text.color = new Vector4(text.color.r, text.color.g, text.color.b,
				    curAlpha);
				yield return null;
			}
			if (callBack != null)
			{
				callBack();
			}	
		}

	}
	
	
	protected IEnumerator AlphaChangeEffectCoroutine(InputField inputField , float beginAlpha , float endAlpha , float time , AlphaChangeEffectCallBack callBack = null )
	{
		Text text = inputField.textComponent;
		yield return StartCoroutine(AlphaChangeEffectCoroutine(text, beginAlpha, endAlpha, time, callBack));
	}
	
	protected IEnumerator AlphaChangeEffectCoroutine(Renderer renderer, float beginAlpha, float endAlpha, float time, AlphaChangeEffectCallBack callBack = null)
	{
		float curAlpha = beginAlpha;
		float curTime = 0;
		float rate = curTime / time;

		// Reading materials gives this renderer its own material instances, so the fade leaves
		// other objects that share the material unchanged. Every material gets the same alpha on
		// each frame.
		Material[] mats = renderer.materials;
		int length = mats.Length;

		for (int i = 0; i < length; i++)
		{
			mats[i].color = new Vector4(mats[i].color.r, mats[i].color.g, mats[i].color.b,
				curAlpha);
		}

		if (endAlpha - beginAlpha > 0)
		{
			while (curAlpha < endAlpha)
			{			
				curTime += Time.deltaTime;
				rate = curTime / time;	

				curAlpha = Mathf.Lerp(beginAlpha, endAlpha, rate);

				for (int i = 0; i < length; i++)
				{
					mats[i].color = new Vector4(mats[i].color.r, mats[i].color.g, mats[i].color.b,
						curAlpha);
				}
				yield return null;
			}
			if (callBack != null)
			{
				callBack();
			}	
		}
		else
		{
			while (curAlpha > endAlpha)
			{
				curTime += Time.deltaTime;
				rate = curTime / time;	

				curAlpha = Mathf.Lerp(beginAlpha, endAlpha, rate);

				for (int i = 0; i < length; i++)
				{
					mats[i].color = new Vector4(mats[i].color.r, mats[i].color.g, mats[i].color.b,
						curAlpha);
				}
				yield return null;
			}
			if (callBack != null)
			{
			callBack();
			}
		}
		
	}

}
