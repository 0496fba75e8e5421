/*
 * Slides the object left in its parent's space at 200 units per second.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        transform.localPosition += Time.deltaTime * 200 * Vector3.left;
    }
}
