using UnityEngine;

/// <summary>
/// Gaze input: while enabled, a ray through the middle of the main camera tells the object it
/// enters and the one it leaves, and a tap touches the object in the middle.
/// </summary>
public class CameraMiddleInputManager : MonoBehaviour
{
    public static CameraMiddleInputManager Instance;

    private GameObject gazeObj;

    void Awake()
    {
        Instance = this;
    }

    public void SetEnable(bool isEnable)
    {
        enabled = isEnable;
    }

    void Update()
    {
        RaycastHit hit;
        Ray ray = CamMgr.Instance.MainCam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0.0f));
        GameObject hitObj = Physics.Raycast(ray, out hit) ? hit.collider.gameObject : null;
        if (hitObj != gazeObj)
        {
            if (gazeObj != null)
            {
                gazeObj.SendMessage("OnPointerExit", SendMessageOptions.DontRequireReceiver);
            }
            gazeObj = hitObj;
            if (gazeObj != null)
            {
                gazeObj.SendMessage("OnPointerEnter", SendMessageOptions.DontRequireReceiver);
            }
        }
        if (gazeObj != null && Input.GetMouseButtonDown(0))
        {
            gazeObj.SendMessage("OnTouch", SendMessageOptions.DontRequireReceiver);
        }
    }
}
