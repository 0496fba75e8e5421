using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ball of a star object. It registers with the frame above it; activated, it lights its star,
/// draws the link to the next star and counts it for the frame.
/// </summary>
public class BallFunction : MonoBehaviour
{
    // Fits are checked only while this is true.
    public static bool enable = false;

    // Slot 0 is the next star in the frame's order.
    public List<GameObject> connectObjList;

    void Start()
    {
        // The copies under CheckObj have no frame above them.
        BaseGameFrame frame = GetComponentInParent<BaseGameFrame>();
        if (frame != null)
        {
            frame.ballFunctionList.Add(this);
        }
    }

    // Lights the star with a pick sound.
    public void ActiveStar()
    {
        BaseGameFrame frame = GetComponentInParent<BaseGameFrame>();
        GetComponent<Renderer>().material.color = Color.yellow;
        SoundManager.Instance.PlayPickAudio();
        LineRenderLogic.Instance.AddLine(transform.position, connectObjList[0].transform.position, frame);
        frame.AddCurActiveCount();
    }
}
