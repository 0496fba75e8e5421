// Stand-in for the Unity engine's built-in components: camera, renderers and materials, lines,
// colliders, animation, audio and the microphone. Nothing is drawn or heard: what a player would
// see start or hear is printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A perspective camera; the view runs along its forward (+z) axis.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float aspect = 16f / 9f;
        public int cullingMask = -1;

        // The active camera tagged MainCamera.
        public static Camera main
        {
            get { return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        private float HalfHeight
        {
            get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
        }

        // x and y from 0 to 1 across the view, z the distance along the camera's forward.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformDirection(position - transform.position);
            return new Vector3(0.5f + 0.5f * local.x / (local.z * HalfHeight * aspect), 0.5f + 0.5f * local.y / (local.z * HalfHeight), local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position + transform.TransformDirection(ViewportToLocal(position));
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.TransformDirection(ViewportToLocal(new Vector3(position.x, position.y, 1))));
        }

        private Vector3 ViewportToLocal(Vector3 position)
        {
            return new Vector3((position.x - 0.5f) * 2 * position.z * HalfHeight * aspect, (position.y - 0.5f) * 2 * position.z * HalfHeight, position.z);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material()
        {
        }

        public Material(Material source)
        {
            color = source.color;
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
        private Material[] instances;

        // This renderer's own instance, made on first access from its shared material.
        public Material material { get { return materials[0]; } }

        public Material[] materials
        {
            get
            {
                if (instances == null)
                {
                    instances = new Material[] { new Material(sharedMaterial) };
                }
                return instances;
            }
        }

        internal override void AfterCopy()
        {
            if (instances != null)
            {
                sharedMaterial = instances[0];
                instances = null;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[0];
        public bool useWorldSpace = true;

        public void SetVertexCount(int count)
        {
            Array.Resize(ref positions, count);
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get { return states.ContainsKey(name) ? states[name] : null; }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState();
        }

        public bool Play(string animation)
        {
            if (!states.ContainsKey(animation))
            {
                return false;
            }
            Console.WriteLine("[animation] " + name + ": " + animation);
            return true;
        }

        /// <summary>
        /// fadeLength is ignored and the state starts at once, where Unity blends into it over
        /// fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f)
        {
            Play(animation);
        }

        // Nothing plays here beyond the printed start of a state.
        public void Stop()
        {
        }

        internal override void AfterCopy()
        {
            states = states.ToDictionary(state => state.Key, state => new AnimationState { speed = state.Value.speed });
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// transitionDuration is ignored and only the state's name is printed; Unity blends into
        /// the state over that time.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration)
        {
            Console.WriteLine("[animation] " + name + ": " + stateName);
        }
    }

    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear,
        Custom
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public int frequency { get; private set; }

        /// <summary>
        /// channels and stream are ignored; length is samples over frequency, e.g. 88200 samples at
        /// 44100 Hz gives 2 s.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioRolloffMode rolloffMode;

        public void Play()
        {
            Console.WriteLine("[sound] " + (clip == null ? "none" : clip.name));
        }
    }

    // The device: one microphone.
    public static class Microphone
    {
        public static string[] devices { get { return new string[] { "Stand-in microphone" }; } }

        /// <summary>
        /// deviceName and loop are ignored and no samples are captured: the clip only has the
        /// requested length, unlike Unity, which fills it from the device.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            Console.WriteLine("[microphone] recording");
            return AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
        }

        public static void End(string deviceName)
        {
            Console.WriteLine("[microphone] stopped");
        }
    }
}
