using UnityEngine;

/// <summary>
/// Once Init has been called, its object's renderer fades from clear to full over appearTime.
/// </summary>
public class AppearInTime : MonoBehaviour
{
    public float appearTime = 2.0f;

    private float timeCount = 0.0f;
    private bool isAppear = false;

    public void Init()
    {
        timeCount = 0.0f;
        isAppear = true;
    }

    void Update()
    {
        if (isAppear)
        {
            timeCount += Time.deltaTime;
            Material material = GetComponent<Renderer>().material;
            material.color = new Color(material.color.r, material.color.g, material.color.b, Mathf.Clamp01(timeCount / appearTime));
            isAppear = timeCount < appearTime;
        }
    }
}
