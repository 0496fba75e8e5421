/*
 * Checks whether every check point has some point within a given distance of it on screen. Both
 * overloads project each pair of positions to viewport coordinates and compare only x and y, so
 * depth is ignored and distance is a fraction of the screen: 0.05 is 5% of the width or height.
 * One overload compares against a plain list of world positions using Camera.main. The other
 * compares against the transforms in a game frame's ballFunctionList using CamMgr's main camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUtility : MonoBehaviour {
		

	/// <summary>
	/// 检查是否确认连线条件
	/// </summary>
	/// <param name="needCheckList">Need check list.</param>
	/// <param name="checkList">Check list.</param>
	/// <param name="distance">Distance 距离 视口 单位 Unit</param>
	public static bool CheckHasCover(List<Vector3> needCheckList, List<Vector3> checkList, float distance){
		Camera cam = Camera.main;
		int i = 0;
		for (; i < checkList.Count; i++) {
			int j = 0;
			for (; j < needCheckList.Count; j++) {
				Vector3 screenPos = cam.WorldToViewportPoint (needCheckList [j]);
				Vector3 checkPos = cam.WorldToViewportPoint (checkList[i]);

				Vector2 screenPos2 = new Vector2(screenPos.x, screenPos.y);
				Vector2 checkPos2 = new Vector2(checkPos.x, checkPos.y);
                if ( Vector2.Distance(screenPos2, checkPos2) <= distance )
				{
					break;
				}
			}
			// If the inner loop ran out without a match, this check point is uncovered, so the
			// outer loop stops early and i stays below checkList.Count.
			if (j == needCheckList.Count) {
				break;
			}
		}

		// i reaches checkList.Count only when every check point found a match. An empty checkList
		// returns true, while an empty needCheckList returns false for any non-empty checkList.
		if (i == checkList.Count) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 检查星体是否覆盖所有检查点
	/// </summary>
	/// <param name="gameFrame">Game frame.</param>
	/// <param name="checkList">Check list.</param>
	/// <param name="distance">Distance 距离 视口 单位 Unit</param>
	public static bool CheckHasCover(BaseGameFrame gameFrame, List<Vector3> checkList, float distance){
		Camera cam = CamMgr.Instance.MainCam;
		int i = 0;
		for (; i < checkList.Count; i++) {
			int j = 0;
			for (; j < gameFrame.ballFunctionList.Count; j++) {
				Vector3 ballPos = cam.WorldToViewportPoint (gameFrame.ballFunctionList [j].transform.position);
				Vector3 checkPos = cam.WorldToViewportPoint (checkList[i]);

				Vector2 ballPos2 = new Vector2(ballPos.x, ballPos.y);
				Vector2 checkPos2 = new Vector2(checkPos.x, checkPos.y);
				if ( Vector2.Distance(ballPos2, checkPos2) <= distance )
				{
					break;
				}
			}
			if (j == gameFrame.ballFunctionList.Count) {
				break;
			}
		}

		if (i == checkList.Count) {
			return true;
		}
		return false;
	}
}
