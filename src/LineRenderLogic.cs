/*
 * Clones the child named LineRenderObj into new line objects. Lines from AddLine are animated and
 * tracked so that Restart can destroy them together. Lines added with a frame are parented to it
 * and also recorded in its lineList.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineRenderLogic : MonoBehaviour {

	private LineRenderer render;
	public static LineRenderLogic Instance;
	public List<GameObject> lineRenderObjList;
	private GameObject proto;

	// Use this for initialization
	void Start () {
		Instance = this;
		lineRenderObjList = new List<GameObject> ();
		proto = transform.Find ("LineRenderObj").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AddLine(Vector3 pos1, Vector3 pos2, BaseGameFrame frame = null)
	{
		GameObject go = GameObject.Instantiate (proto);
		if (frame == null)
		{
			go.transform.parent = transform;
		}
		else
		{
			go.transform.parent = frame.transform;
			frame.lineList.Add (go);
		}
		LineRenderGradient render = go.GetComponent<LineRenderGradient> ();
		render.SetPoint (pos1, pos2, true);
		lineRenderObjList.Add (go);
	}

	public LineRenderGradient CreateLineObj(Vector3 pos1, Vector3 pos2)
	{
		GameObject go = GameObject.Instantiate (proto);
		LineRenderGradient render = go.GetComponent<LineRenderGradient> ();
		render.SetPoint (pos1, pos2, false);
		// The caller owns this line. It is left unparented and not added to lineRenderObjList, so
		// Restart does not remove it.
		return render;
	}

	public void Restart()
	{
		for (int i = 0; i < lineRenderObjList.Count; i++) {
			Destroy (lineRenderObjList[i]);
		}
		lineRenderObjList.Clear ();
	}
}
