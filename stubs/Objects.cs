// Stand-in for Unity's objects and components: game objects found by name or tag, components
// looked up by type or type name, messages sent by reflection. Only what the scripts, the start
// and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Transform.position is a plain field here. Moving a parent does not move its
            // children, unlike Unity, where a child's world position follows its parent.
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
            if (value && activeInHierarchy && !Engine.building)
                foreach (var script in components.OfType<MonoBehaviour>().ToList()) Engine.Awake(script);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour script && activeInHierarchy && !Engine.building) Engine.Awake(script);
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

        /// <summary>Calls the method on every script of this object that has it; the argument is
        /// converted from text to the parameter's type where needed.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            var receivers = components.OfType<MonoBehaviour>().Where(s => Engine.Method(s.GetType(), methodName, 1) != null).ToList();
            if (receivers.Count == 0) Engine.Print("error: SendMessage " + methodName + " has no receiver on " + name);
            foreach (var script in receivers) Engine.Call(script, methodName, value);
        }

        /// <summary>
        /// Any tag string is matched here, and an unknown tag gives null; Unity throws for a tag
        /// that is not defined.
        /// </summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
        public static GameObject FindWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            // Components on inactive children are included, unlike Unity, where this overload
            // skips inactive objects.
            var found = new List<T>(gameObject.components.OfType<T>());
            foreach (var child in transform.children) found.AddRange(child.GetComponentsInChildren<T>());
            return found.ToArray();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = eulerAngles }; }
            set { eulerAngles = value.eulerAngles; }
        }

        /// <summary>The direction the object faces: +z turned by pitch (x) and yaw (y).</summary>
        public Vector3 forward
        {
            get
            {
                double pitch = eulerAngles.x * Math.PI / 180, yaw = eulerAngles.y * Math.PI / 180;
                return new Vector3((float)(Math.Sin(yaw) * Math.Cos(pitch)), (float)-Math.Sin(pitch), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
            }
        }

        public void Rotate(float x, float y, float z)
        {
            // Adds the angles straight onto the Euler angles, unlike Unity, which composes the
            // rotation in local space. Because % keeps the sign, angles can come out negative.
            eulerAngles = new Vector3((eulerAngles.x + x) % 360f, (eulerAngles.y + y) % 360f, (eulerAngles.z + z) % 360f);
        }

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            var yaw = Math.Atan2(d.x, d.z) * 180 / Math.PI;
            var pitch = 0 - Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI;
            eulerAngles = new Vector3((float)pitch, (float)yaw, 0f);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(string methodName) { Engine.StartCoroutine(this, methodName); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer { }

    public class TextMesh : Component { }

    public class Animation : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only logs the clip name, or "none" for null, where Unity plays the sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { Engine.Print("sound " + (clip == null ? "none" : clip.name)); }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture { }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                var tagged = GameObject.FindWithTag("MainCamera");
                return tagged == null ? null : tagged.GetComponent<Camera>();
            }
        }

        /// <summary>A straight ray into the screen (+z) from the camera's depth: world x, y are screen pixels.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
        }
    }
}
