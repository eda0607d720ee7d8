// Stand-in for the Unity engine: the built-in components, assets and attributes that the game uses.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    /// <summary>A blank placeholder.</summary>
    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A blank clip of the given length.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1;
        public float spatialBlend;
        public float minDistance = 1;
        public float maxDistance = 500;
        public int priority = 128;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = enabled;
        /// <summary>
        /// PlayOneShot does nothing in this stub, while Unity plays the clip once at the given
        /// volume scale.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
        internal override void Disabled() => isPlaying = false;
    }

    public class AudioHighPassFilter : Behaviour
    {
        public float cutoffFrequency = 5000;
        public float highpassResonanceQ = 1;
    }

    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyInterpolation interpolation;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// main takes the first enabled camera of any tag here, while Unity's Camera.main takes
        /// only one tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);

        /// <summary>Perspective ray from the camera through a screen point (y grows upward).</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            Vector3 d = new Vector3((2 * p.x / Screen.width - 1) * tan * Screen.width / Screen.height, (2 * p.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() => calls.ToList().ForEach(c => c());
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) => calls.ToList().ForEach(c => c(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Dropdown : Behaviour
    {
        int current;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();

        /// <summary>Assigning a different value raises onValueChanged; the same value does not.</summary>
        public int value
        {
            get => current;
            set
            {
                // Unlike Unity's Dropdown, this setter neither clamps the value to the options'
                // range nor ignores it when there are no options.
                if (current != value)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public class DropdownEvent : UnityEvent<int> { }

        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }
    }
}
