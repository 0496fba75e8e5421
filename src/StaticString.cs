using UnityEngine;

public class StaticString : MonoBehaviour {

    public string StringID;

    // Use this for initialization
    void Start ()
    {
        // This runs in Start, after StringManager's Awake has filled the table. It is set once, so
        // later language changes are not picked up.
        GetComponent<UnityEngine.UI.Text>().text = StringManager.GetStrByKey(StringID);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
