/*
 * Exposes the scene's ray object through a static Instance, set in Start, and toggles whether it
 * is active.
 */
using UnityEngine;

public class InputRayObj : MonoBehaviour {

	public static InputRayObj Instance;

	// Use this for initialization
	void Start () {
		Instance = this;
	}

	public void SetVisible(bool isVisible){
		gameObject.SetActive (isVisible);
	}
}
