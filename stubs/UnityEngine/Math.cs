// Stand-in for the Unity engine's value types and math: vectors, colours, Mathf, Random, rays,
// layers and the raycast against sphere colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        /// <summary>
        /// A zero vector gives NaN components here, where Unity's normalized returns the zero
        /// vector.
        /// </summary>
        public Vector3 normalized { get { return this / magnitude; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static implicit operator Color(Vector4 v)
        {
            return new Color(v.x, v.y, v.z, v.w);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static int Min(int a, int b) { return Math.Min(a, b); }

        public static float Clamp01(float value)
        {
            return value < 0 ? 0 : value > 1 ? 1 : value;
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        // The maximum is excluded.
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }

        // The maximum is included.
        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;

        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        // The nearest active sphere collider that the ray passes through.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (GameObject gameObject in Engine.objects.Where(o => o.activeInHierarchy))
            {
                foreach (SphereCollider sphere in gameObject.GetComponents<SphereCollider>())
                {
                    Vector3 scale = sphere.transform.lossyScale;
                    float radius = sphere.radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
                    Vector3 toCenter = sphere.transform.position - ray.origin;
                    float along = Vector3.Dot(toCenter, ray.direction);
                    float missSquared = Vector3.Dot(toCenter, toCenter) - along * along;
                    float distance = along - (float)Math.Sqrt(Math.Max(0, radius * radius - missSquared));
                    if (missSquared <= radius * radius && along >= 0 && distance < hitInfo.distance)
                    {
                        hitInfo = new RaycastHit { collider = sphere, distance = distance };
                    }
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class LayerMask
    {
        private static Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "UI", 5 }, { "Game", 8 } };

        /// <summary>
        /// Only the three names in this fixed table are known, unlike Unity's project layers; e.g.
        /// GetMask("UI", "Game") gives 1 &lt;&lt; 5 | 1 &lt;&lt; 8 = 288.
        /// </summary>
        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Where(layers.ContainsKey).Aggregate(0, (mask, name) => mask | 1 << layers[name]);
        }
    }
}
