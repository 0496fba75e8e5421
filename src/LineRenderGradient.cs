/*
 * Draws a two-point line and can grow its end from the start point to the end point over time
 * seconds in Update. SetPoint resets the state and chooses between animated and immediate drawing.
 */
using UnityEngine;

public class LineRenderGradient : MonoBehaviour {

	public LineRenderer lineRender;
	public Vector3 beginPos;
	public Vector3 endPos;

	public Vector3 interPolatingPos;
	/// <summary>
	/// 时间 单位秒
	/// </summary>
	public int time;
	private bool playGradient;

	// Use this for initialization
	void Start () {
		lineRender = GetComponent<LineRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		if ( playGradient )
		{
			// Each second the end moves by the full span divided by time. With time 1 and a
			// 10-unit span, a frame at 60 fps adds about 0.17 units.
			Vector3 deltaPos = (endPos - beginPos) / time * Time.deltaTime;
			interPolatingPos += deltaPos;

			// Clamps to endPos once the travelled distance reaches the span, so the line does not
			// overshoot, and stops the animation.
			if (Vector3.Distance(interPolatingPos, beginPos) >= Vector3.Distance(beginPos, endPos))
			{
				interPolatingPos = endPos;
				playGradient = false;
			}
			lineRender.SetPosition (1, interPolatingPos);
		}
	}

	public void SetPoint(Vector3 pos1,Vector3 pos2, bool playGradient){
		if (lineRender == null)
		{
			lineRender = GetComponent<LineRenderer> ();
		}
		beginPos = pos1;
		endPos = pos2;
		interPolatingPos = beginPos;
		// time is reset to 1 here, so every line drawn through SetPoint animates over one second.
		time = 1;
		lineRender.SetVertexCount (2);
		if (playGradient)
		{
			lineRender.SetPosition (0, pos1);
			lineRender.SetPosition (1, pos1);
			this.playGradient = true;
		}
		else
		{
			lineRender.SetPosition (0, pos1);
			lineRender.SetPosition (1, pos2);
			this.playGradient = false;
		}
	}
}
