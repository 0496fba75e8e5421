// Stand-in for the rotate script of an art package: it turns its object about its y axis while it
// is enabled.
using UnityEngine;

public class SM_rotateThis : MonoBehaviour
{
    public float rotationSpeedY = 10.0f;

    void Update()
    {
        transform.localEulerAngles += new Vector3(0.0f, rotationSpeedY * Time.deltaTime, 0.0f);
    }
}
