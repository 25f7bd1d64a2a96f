// Stand-in for the Unity engine: objects, their components and the running scene that holds them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        public string name;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => a is null || a.Gone ? b is null || b.Gone : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        internal virtual bool Gone => false;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
            {
                // A shallow copy: fields that refer to the original's own objects or components
                // still point at the original, whereas Unity points them at the copy.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        // Takes effect at the end of the step.
        public static void Destroy(Object obj) => Engine.destroying.Add((GameObject)obj);

        public static T[] FindObjectsOfType<T>() => Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        // A new object is placed in the running scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is called, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        /// <summary>
        /// The Transform is not in components, so GetComponent&lt;Transform&gt;() gives null here,
        /// while Unity returns the object's transform.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        internal override bool Gone => destroyed;

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next Step or scene load, whereas Unity calls it inside
            // AddComponent on an active object.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal override bool Gone => gameObject.destroyed;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        // Calls the method by name after that many seconds of scaled time.
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
    }

    // Children follow their parent's position; rotation is kept in world space.
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 kept = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = kept;
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set
            {
                Vector3 v = value * (1 / value.magnitude);
                rotation = Quaternion.Euler(new Vector3(-MathF.Asin(v.y) * Mathf.Rad2Deg, MathF.Atan2(v.x, v.z) * Mathf.Rad2Deg, 0));
            }
        }

        // Along the object's own axes.
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    // A collider is a box of the position plus or minus half the localScale.
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    // A plain orthographic view through the camera's position and rotation.
    public class Camera : Component
    {
        public float orthographicSize = 10, pixelWidth = 800, pixelHeight = 600;
        /// <summary>
        /// The first active camera, where Unity takes the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float perPixel = 2 * orthographicSize / pixelHeight;
            return transform.position + transform.rotation * new Vector3((position.x - pixelWidth / 2) * perPixel, (position.y - pixelHeight / 2) * perPixel, position.z);
        }
    }

    public class AudioClip : Object
    {
    }

    // No sound is made: Play marks the clip as playing.
    public class AudioSource : Component
    {
        public float pitch = 1, volume = 1;
        public AudioClip clip;
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }
}
