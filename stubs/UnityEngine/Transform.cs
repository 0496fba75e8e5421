// Stand-in for the Unity engine's Transform: position, Euler rotation (applied Z, then X, then Y)
// and scale, relative to the parent.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            // Unity's parent setter keeps world rotation and scale as well as position; this stub
            // keeps only the world position, so localEulerAngles and localScale stay unchanged
            // under the new parent.
            set
            {
                Vector3 worldPosition = position;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = worldPosition;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPosition + Turn(Vector3.Scale(point, localScale));
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            if (parentTransform != null)
            {
                point = parentTransform.InverseTransformPoint(point);
            }
            point = TurnBack(point - localPosition);
            return new Vector3(point.x / localScale.x, point.y / localScale.y, point.z / localScale.z);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            direction = Turn(direction);
            return parentTransform == null ? direction : parentTransform.TransformDirection(direction);
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            if (parentTransform != null)
            {
                direction = parentTransform.InverseTransformDirection(direction);
            }
            return TurnBack(direction);
        }

        // Moves along the object's own axes.
        public void Translate(Vector3 translation)
        {
            position += TransformDirection(translation);
        }

        public Transform Find(string name)
        {
            // Unity's Find also accepts a slash-separated path to a deeper descendant; this stub
            // matches only a direct child's exact name, giving the first match or null.
            return children.Find(child => child.name == name);
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }

        private Vector3 Turn(Vector3 v)
        {
            return Rotate(Rotate(Rotate(v, 2, localEulerAngles.z), 0, localEulerAngles.x), 1, localEulerAngles.y);
        }

        private Vector3 TurnBack(Vector3 v)
        {
            return Rotate(Rotate(Rotate(v, 1, -localEulerAngles.y), 0, -localEulerAngles.x), 2, -localEulerAngles.z);
        }

        // Turns v by degrees about axis 0 (x), 1 (y) or 2 (z).
        private static Vector3 Rotate(Vector3 v, int axis, float degrees)
        {
            float c = Mathf.Cos(degrees * Mathf.Deg2Rad);
            float s = Mathf.Sin(degrees * Mathf.Deg2Rad);
            if (axis == 0)
            {
                return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
            }
            if (axis == 1)
            {
                return new Vector3(v.x * c + v.z * s, v.y, -v.x * s + v.z * c);
            }
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }
}
