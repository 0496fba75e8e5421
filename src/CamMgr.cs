using UnityEngine;

/// <summary>
/// Holds the cameras, set in the scene: MainCam is the one in use.
/// </summary>
public class CamMgr : MonoBehaviour
{
    public static CamMgr Instance;

    public Camera MainCam;
    public Camera MobileCamera;
    public Camera CardboardMainCam;

    void Awake()
    {
        Instance = this;
    }
}
