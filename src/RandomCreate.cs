/*
 * Builds a random puzzle of eight stars seen through a child view camera and links them into a
 * chain. Start creates the stars, orders them with a cross-product sweep and points each star's
 * BallFunction at the next one. CreateMainCamTriangle then picks an inactive chain position, its
 * successor and one other position. It places three markers under CheckObj where the main camera
 * shows the same screen layout. ActiveCurrentObj marks that picked position as done and activates
 * its star.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomCreate : MonoBehaviour {

	private Camera viewCam;
	private Camera mainCam;
	private GameObject proto;
	private Vector3  viewCamBeginEulerAngles;
	public static RandomCreate Instance = null;
	private Vector3 firstViewPos;
	private List<Vector3> starPosList;
	private List<int> orderStarIndexList;
	private List<GameObject> starObjList;
	private List<bool> hasActiveList;
	public BaseGameFrame gameFrame;
	private int currentActiveObjIndex;
	// Use this for initialization
	IEnumerator Start () {
		Instance = this;
		// Instance is set at once, but stars exist only from the next frame, so callers during the
		// first frame find starObjList still null.
		yield return null;
		viewCam = GetComponentInChildren<Camera>();
		proto = transform.Find ("Proto").gameObject;
		gameFrame = GetComponent<BaseGameFrame> ();
		gameFrame.randomCreate = this;
		viewCamBeginEulerAngles = viewCam.transform.localEulerAngles;
		CreateRandomStars ();
		SetStarObjOrder ();
	}

	/// <summary>
	/// Gets the angle in XY.
	/// </summary>
	/// <returns>XY平面内叉积的z分量</returns>
	/// <param name="vec1">Vec1.</param>
	/// <param name="vec2">Vec2.</param>
	public float GetAngleInXY(Vector3 vec1, Vector3 vec2){
		// Drops z so the result is x1*y2 - y1*x2. For (1,0) and (0,1) it is 1, positive when vec2
		// turns counter-clockwise from vec1.
		vec1.z = 0.0f;
		vec2.z = 0.0f;
		return Vector3.Cross (vec1, vec2).z;
	}

	private void CreateRandomStars(){
		starObjList = new List<GameObject> ();
		starPosList = new List<Vector3> ();
		hasActiveList = new List<bool> ();
		for (int i = 0; i < 8; i++) {
			Vector3 pos = CreateRandomStar ();
			// starPosList holds viewport positions, not world positions, and its indices match
			// starObjList, which CreateRandomStar fills in the same order.
			starPosList.Add (pos);
			hasActiveList.Add (false);
		}
		GetOrderedVectorList ();
	}

	/// <summary>
	/// Gets the ordered vector list.
	/// </summary>
	private void GetOrderedVectorList(){
		// The chain starts at star 0. Each pass appends one unused index, so the result is a
		// permutation of all star indices.
		orderStarIndexList = new List<int> ();
		orderStarIndexList.Add (0);
		for (int i = 0; i < starPosList.Count - 1; i++) {
			int orderSec = -1;
			for (int j = 0; j < starPosList.Count; j++) {
				int k = 0;
				// A linear search skips candidates already in the chain.
				for (; k < orderStarIndexList.Count; k++) {
					if ( j == orderStarIndexList[k])
					{
						break;
					}
				}
				if (k != orderStarIndexList.Count) {
					continue;
				}
				if (orderSec == -1) {
					orderSec = j;
				} else if (GetAngleInXY (starPosList [orderStarIndexList [i]] - starPosList [orderSec], starPosList [orderStarIndexList [i]] - starPosList [j]) > 0.0f) {
					orderSec = j;
				}
			}
			orderStarIndexList.Add (orderSec);
		}
	}

	private void SetStarObjOrder(){
		for (int i = 0; i < orderStarIndexList.Count - 1; i++) {
			BallFunction ballFun = starObjList [orderStarIndexList [i]].transform.Find ("Sphere").GetComponent<BallFunction> ();
			// Each star's connectObjList must already hold at least one element, since slot 0 is
			// overwritten rather than added.
			ballFun.connectObjList [0] = starObjList[orderStarIndexList[i + 1]];
		}
		// The chain's last star gets an empty list, so it links to nothing.
		starObjList [orderStarIndexList [orderStarIndexList.Count - 1]].transform.Find ("Sphere").GetComponent<BallFunction> ().connectObjList.Clear ();
	}

	public void CreateMainCamTriangle(){
		if (gameFrame.IsAllFinish ()) {
			return;
		}
		List<int> inactiveList = new List<int> ();
		List<int> otherList = new List<int> ();
		// inactiveList holds chain positions not yet activated; otherList holds every position.
		for (int j = 0; j < hasActiveList.Count; j++) {
			if (!hasActiveList [j])
			{
				inactiveList.Add (j);
			}
			otherList.Add (j);
		}
		// The integer Random.Range excludes its maximum, so with 3 inactive entries only the first
		// or second can be picked.
		int random = inactiveList [Random.Range (0, inactiveList.Count - 1)];
		otherList.Remove (random);
		otherList.Remove (random + 1);
		// random and random + 1 are removed first, so the third marker always lands on a different
		// chain position from the pair.
		int random2 = otherList [Random.Range (0, otherList.Count - 1)];

		currentActiveObjIndex = random;
		// The first call creates three markers; later calls only move them, keeping the same
		// objects in CheckObj.
		if (CheckObj.Instance.objList.Count == 0) {
			CheckObj.Instance.objList = new List<GameObject> ();
			CheckObj.Instance.objList.Add(CreateMainCamStarWithOrderStarIndex(random));
			CheckObj.Instance.objList.Add(CreateMainCamStarWithOrderStarIndex(random + 1));
			CheckObj.Instance.objList.Add(CreateMainCamStarWithOrderStarIndex(random2));
		} else {
			CheckObj.Instance.objList [0].transform.position = GetMainCamStarWorldPosWithOrderStarIndex(random);
			CheckObj.Instance.objList [1].transform.position = GetMainCamStarWorldPosWithOrderStarIndex(random + 1);
			CheckObj.Instance.objList [2].transform.position = GetMainCamStarWorldPosWithOrderStarIndex(random2);
		}
		// The tilt is added to the starting angle, not the current one, so repeated calls stay 10
		// to 20 degrees from it instead of accumulating.
		viewCam.transform.localEulerAngles = new Vector3 (viewCamBeginEulerAngles.x + Random.Range(10.0f, 20.0f), viewCamBeginEulerAngles.y, 0.0f);
	}

	/// <summary>
	/// 激活当前要求的星体
	/// </summary>
	public void ActiveCurrentObj(){
		// currentActiveObjIndex is a chain position, so it is mapped through orderStarIndexList to
		// find the star object.
		hasActiveList [currentActiveObjIndex] = true;
		starObjList [orderStarIndexList [currentActiveObjIndex]].transform.Find("Sphere").GetComponent<BallFunction>().ActiveStar ();
	}

	private GameObject CreateMainCamStarWithOrderStarIndex(int index){
		return CreateMainCamStar (starObjList [orderStarIndexList [index]].transform.position);
	}

	private Vector3 GetMainCamStarWorldPosWithOrderStarIndex(int index){
		return GetMainCamStarWorldPos (starObjList [orderStarIndexList [index]].transform.position);
	}

	private GameObject CreateMainCamStar(Vector3 objWorldPos){
		// The viewport point keeps the view camera's depth as its z, and the main camera turns it
		// back into a world position. The marker therefore appears at the same screen spot.
		Vector3 starPos = CamMgr.Instance.MainCam.ViewportToWorldPoint (viewCam.WorldToViewportPoint(objWorldPos));
		GameObject starObj = Instantiate (proto);
		starObj.SetActive (true);
		starObj.transform.parent = CheckObj.Instance.transform;
		starObj.transform.position = starPos;
		return starObj;
	}

	private Vector3 GetMainCamStarWorldPos(Vector3 objWorldPos){
		Vector3 starPos = CamMgr.Instance.MainCam.ViewportToWorldPoint (viewCam.WorldToViewportPoint(objWorldPos));
		return starPos;
	}

	private Vector3 GetRandomPos(){
		// Stars stay in the middle of the view: x between 0.4 and 0.7, y between 0.3 and 0.6, and
		// 1700 units in front of the view camera.
		float x = Random.Range (0.4f, 0.7f);
		float y = Random.Range (0.3f, 0.6f);
		Vector3 pos = new Vector3 (x, y, 1700.0f);
		return pos;
	}

	private Vector3 CreateRandomStar(){
		bool isCorrect = false;
		Vector3 pos = Vector3.zero;
		int repeatNum = 0;
		while (!isCorrect) {
			pos = GetRandomPos ();
			int j = 0;
			for (; j < starPosList.Count; j++)
			{
				// All positions share z, so this is a 2D viewport spacing test of 5% of the
				// screen.
				if (Vector3.Distance(pos, starPosList[j]) < 0.05f)
				{
					break;
				}
			}
			// After more than 100 failed tries the last position is accepted even if it is too
			// close, so the loop always ends.
			if (j == starPosList.Count || repeatNum > 100) {
				isCorrect = true;
			}
			repeatNum++;
		}
		Vector3 worldPos = viewCam.ViewportToWorldPoint (pos);
		GameObject starObj = Instantiate (proto);
		starObj.SetActive (true);
		starObj.transform.parent = transform;
		starObj.transform.position = worldPos;
		starObjList.Add (starObj);
		return pos;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
