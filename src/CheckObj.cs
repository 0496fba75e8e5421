/*
 * Keeps a closed loop of gradient lines, parented to this object, between the objects in objList,
 * and polls for cover checks. Update runs about every 0.05 seconds. While BallFunction.enable is
 * set, it asks GameManager to check covers; otherwise, unless restart is set, it tests the start
 * frame. ResetLineRendererList rebuilds the lines and turns balls back on once the closing line
 * has faded in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game;
using UnityEngine;
using UnityEngine.UI;

public class CheckObj : MonoBehaviour {

	public static CheckObj Instance = null;

	public List<GameObject> objList ;

	public List<LineRenderGradient> lineRendererList;

	private MeshRenderer renderer;
	private MeshFilter filter;

	private Vector3 preWorldPos;
	private float timeCount = 0.0f;
	private float checkTime = 0.05f;

	public static bool restart ;

	private static BaseGameFrame.AlphaChangeEffectCallBack bc;

	void Awake()
	{
		Instance = this;
	}

	IEnumerator Start()
	{
		// Waiting for the end of the first frame lets other objects finish their own Start before
		// this one reads its position and sets the line points.
		yield return new WaitForEndOfFrame();
		Instance = this;
		preWorldPos = transform.position;
		UpdateAllRenderLinePos();
		renderer = this.GetComponent<MeshRenderer>();
		filter = this.GetComponent<MeshFilter>();
	}

	public void ResetLineRendererList()
	{
		foreach (Transform obj in transform)
		{
			if (obj.gameObject.name.Contains("LineRenderObj"))
			{
				Destroy(obj.gameObject);
			}
		}
		this.lineRendererList = new List<LineRenderGradient>();
		int i = 0;
		// The first loop draws line i from object i to object i + 1. The second loop handles only
		// the last index, wraps back to object 0, and sets BallFunction.enable in its fade
		// callback. With 3 objects, this loop draws 0 to 1 and 1 to 2, and the next draws 2 to 0.
		// Fades run only while the current frame is active.
		while (i < this.objList.Count - 1)
		{
			LineRenderGradient lineRenderGradient = LineRenderLogic.Instance.CreateLineObj(this.objList[i].transform.position, this.objList[(i + 1 != this.objList.Count) ? (i + 1) : 0].transform.position);
			lineRenderGradient.gameObject.transform.parent = transform;
			lineRenderGradient.lineRender.useWorldSpace = false;
			this.lineRendererList.Add(lineRenderGradient);
			if (GameManager.Instance.baseGameFrameList[GameManager.Instance.curFrameIndex].gameObject.activeInHierarchy)
			{
				GameManager.Instance.baseGameFrameList[GameManager.Instance.curFrameIndex].AlphaChangeEffect(lineRenderGradient.lineRender.GetComponent<Renderer>(), 0f, 1f, 2f, null);
			}
			i++;
		}
		while (i < this.objList.Count)
		{
			LineRenderGradient lineRenderGradient = LineRenderLogic.Instance.CreateLineObj(this.objList[i].transform.position, this.objList[(i + 1 != this.objList.Count) ? (i + 1) : 0].transform.position);
			lineRenderGradient.gameObject.transform.parent = transform;
			lineRenderGradient.lineRender.useWorldSpace = false;
			this.lineRendererList.Add(lineRenderGradient);
			if (GameManager.Instance.baseGameFrameList[GameManager.Instance.curFrameIndex].gameObject.activeInHierarchy)
			{
				GameManager.Instance.baseGameFrameList[GameManager.Instance.curFrameIndex].AlphaChangeEffect(lineRenderGradient.lineRender.GetComponent<Renderer>(), 0f, 1f, 2f, delegate
				{
					BallFunction.enable = true;
				});
			}
			i++;
		}
	}

	private void UpdateAllRenderLinePos()
	{
		for (int i = 0; i < this.lineRendererList.Count; i++)
		{
			// Line i ends at object i + 1 and the last line ends at object 0, so objList needs at
			// least as many entries as lineRendererList.
			this.lineRendererList[i].SetPoint(this.objList[i].transform.position, (i != this.lineRendererList.Count - 1) ? this.objList[i + 1].transform.position : this.objList[0].transform.position, false);
		}
	}

	public void ClearMainCamTriangle()
	{
		foreach (Transform obj in CheckObj.Instance.transform)
		{
			Destroy(obj.gameObject);
		}
	}

	public void CheckStart()
	{
		List<Vector3> list = new List<Vector3>();
		for (int i = 0; i < this.objList.Count; i++)
		{
			list.Add(this.objList[i].transform.position);
		}
		for (int j = 0; j < this.objList.Count; j++)
		{
			if (GameUtility.CheckHasCover(StartGame.Instance.startGameFrame, list, 0.01f))
			{
				BallFunction.enable = true;
				StartGame.Instance.CheckOverStart();
			}
		}
	}

	void Update()
	{
		// timeCount is reset only in the enabled branch, so while balls are disabled, CheckStart
		// runs every frame once 0.05 seconds have passed.
		if (this.timeCount >= this.checkTime)
		{
			if (BallFunction.enable)
			{
				GameManager.Instance.CheckCover();
				this.timeCount = 0f;
			}
			else if (!CheckObj.restart)
			{
				this.CheckStart();
			}
		}
		this.timeCount += Time.deltaTime;
	}


}
