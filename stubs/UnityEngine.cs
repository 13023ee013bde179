// Stand-in for the Unity engine: a plain replacement of the members that the scripts in src/ call,
// with the plain running parts of a host (Engine: frames, physics, coroutines, scene).
// No renderer, no real physics, no speaker.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject leaves the scene at frame end here, while a destroyed component stays,
        /// and a destroyed reference never compares equal to null; in Unity both are removed and
        /// destroyed objects compare equal to null.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.destroying.Add(obj);
        }

        // Copies a GameObject with its components and children, named "<name>(Clone)"
        public static Object Instantiate(Object original)
        {
            // Anything other than a GameObject throws InvalidCastException here, while Unity can
            // clone any Object.
            GameObject copy = ((GameObject) original).Copy(null);
            copy.name += "(Clone)";
            return copy;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.Components().Where(type.IsInstanceOfType).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform) AddComponent(typeof(Transform));
            foreach (Type type in components)
            {
                AddComponent(type);
            }
            Engine.scene.Add(this);
        }

        /// <summary>
        /// Matches the whole name only, with no "parent/child" path lookup as in Unity's Find.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.scene.FirstOrDefault(g => g.name == name);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component) Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            if (parent != null)
            {
                copy.transform.parent = parent;
            }
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                copy.components.Add(component.CopyTo(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject copy)
        {
            Component clone = (Component) MemberwiseClone();
            clone.gameObject = copy;
            return clone;
        }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            // Setting null throws here, unlike Unity, which unparents, and the old parent keeps
            // this child in its list.
            set { parentTransform = value; value.children.Add(this); }
        }

        public void Rotate(float x, float y, float z)
        {
            rotation = rotation * Quaternion.Euler(new Vector3(x, y, z));
        }

        public void Rotate(float x, float y, float z, Space relativeTo)
        {
            rotation = relativeTo == Space.World ? Quaternion.Euler(new Vector3(x, y, z)) * rotation : rotation * Quaternion.Euler(new Vector3(x, y, z));
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Returns nothing here, while Unity's returns a Coroutine that can be stopped.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class CapsuleCollider : Collider
    {
        public float height;
        public float radius;
        public int direction;
    }

    public class SphereCollider : Collider
    {
        public float radius;
    }

    /// <summary>
    /// Carries no data here, unlike Unity's Collision, which holds the other collider and the
    /// contacts.
    /// </summary>
    public class Collision
    {
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;
    }

    public enum LightType { Point, Directional }

    public class Light : Component
    {
        public Color color;
        public LightType type;
        public float intensity;
        public float range;
    }

    public class Mesh : Object
    {
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        // No speaker: reports the clip's name
        public void PlayOneShot(AudioClip clip)
        {
            Engine.log.Add("sound " + clip.name);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static bool operator ==(Vector4 a, Vector4 b) { return a.x == b.x && a.y == b.y && a.z == b.z && a.w == b.w; }
        public static bool operator !=(Vector4 a, Vector4 b) { return !(a == b); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static implicit operator Color(Vector4 v)
        {
            return new Color { r = v.x, g = v.y, b = v.z, a = v.w };
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        // Degrees about z, then x, then y, as Unity turns them
        public static Quaternion Euler(Vector3 euler)
        {
            return Turn(0, 1, 0, euler.y) * Turn(1, 0, 0, euler.x) * Turn(0, 0, 1, euler.z);
        }

        private static Quaternion Turn(float x, float y, float z, float degrees)
        {
            double half = degrees * Math.PI / 360;
            float sin = (float) Math.Sin(half);
            return new Quaternion(x * sin, y * sin, z * sin, (float) Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sqrt(float f) { return (float) Math.Sqrt(f); }
    }

    public static class Input
    {
        internal static HashSet<string> pressed = new HashSet<string>();

        // The host presses a key for the next frame
        public static void Press(string name)
        {
            pressed.Add(name);
        }

        public static bool GetKeyDown(string name)
        {
            return pressed.Contains(name);
        }

        public static bool anyKeyDown
        {
            get { return pressed.Count > 0; }
        }
    }

    public static class Physics
    {
        // Hits a plain collider whose unit cube the ray meets within maxDistance, not one it starts inside
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            // Every collider counts as a unit cube at its position, whatever its type or radius,
            // and triggers are skipped, whereas Unity's raycasts hit triggers by default.
            foreach (Collider collider in Engine.Components().OfType<Collider>().Where(c => !c.isTrigger))
            {
                Vector3 p = collider.transform.position;
                float near = float.NegativeInfinity, far = maxDistance;
                bool missed = false;
                foreach (var (o, d, c) in new[] { (origin.x, direction.x, p.x), (origin.y, direction.y, p.y), (origin.z, direction.z, p.z) })
                {
                    if (d == 0)
                    {
                        missed |= Math.Abs(o - c) >= 0.5f;
                        continue;
                    }
                    float t1 = (c - 0.5f - o) / d, t2 = (c + 0.5f - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!missed && near >= 0 && near <= far)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // The host puts an asset under a path; a GameObject put there leaves the scene as a prefab
        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject prefab)
            {
                Engine.Remove(prefab);
            }
        }

        public static Object Load(string path)
        {
            return assets.GetValueOrDefault(path);
        }

        public static Object Load(string path, Type type)
        {
            Object asset = Load(path);
            return type.IsInstanceOfType(asset) ? asset : null;
        }
    }

    // The host's frame loop, as Unity runs it
    public static class Engine
    {
        private const float FrameTime = 1f / 60;
        public static List<string> log = new List<string>();
        internal static float time;
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Object> destroying = new List<Object>();
        private static List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Reset()
        {
            scene.Clear();
            destroying.Clear();
            coroutines.Clear();
            touching.Clear();
            log.Clear();
            Resources.assets.Clear();
            Input.pressed.Clear();
            time = 0;
        }

        internal static IEnumerable<Component> Components()
        {
            return scene.SelectMany(g => g.components).ToList();
        }

        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Components().OfType<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Step();
            foreach (MonoBehaviour behaviour in Components().OfType<MonoBehaviour>().Where(b => b.started))
            {
                Send(behaviour, "Update");
            }
            foreach (var coroutine in coroutines.ToList().Where(c => c.at <= time))
            {
                coroutines.Remove(coroutine);
                if (scene.Contains(coroutine.owner.gameObject))
                {
                    Run(() => Resume(coroutine.owner, coroutine.routine));
                }
            }
            foreach (GameObject gameObject in destroying.OfType<GameObject>().ToList())
            {
                Remove(gameObject);
            }
            destroying.Clear();
            Input.pressed.Clear();
            time += FrameTime;
        }

        // Physics: bodies move by their velocity; a pair of colliders that starts touching gets its message
        private static void Step()
        {
            foreach (Rigidbody body in Components().OfType<Rigidbody>())
            {
                // useGravity is never read: bodies move only by their velocity, with none of the
                // gravity Unity applies.
                body.transform.position = body.transform.position + body.velocity * FrameTime;
            }
            List<Collider> colliders = Components().OfType<Collider>().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    // Every collider counts as a unit cube whatever its shape, and pairs meet with
                    // no Rigidbody, while Unity needs one on either side to send these messages;
                    // no exit or stay messages are sent here.
                    if (Math.Abs(d.x) < 1 && Math.Abs(d.y) < 1 && Math.Abs(d.z) < 1)
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            Enter(a, b);
                            Enter(b, a);
                        }
                    }
                }
            }
            touching = now;
        }

        private static void Enter(Collider self, Collider other)
        {
            foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (self.isTrigger || other.isTrigger)
                {
                    Send(behaviour, "OnTriggerEnter", other);
                }
                else
                {
                    Send(behaviour, "OnCollisionEnter", new Collision());
                }
            }
        }

        // Calls a script's message by name; what it throws is printed and the frame goes on
        private static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            // Only public methods are found here, while Unity also calls private message methods.
            MethodInfo method = behaviour.GetType().GetMethod(message);
            if (method != null)
            {
                Run(() => method.Invoke(behaviour, arguments));
            }
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception error = e is TargetInvocationException ? e.InnerException : e;
                log.Add("error " + error.GetType().Name + ": " + error.Message);
            }
        }

        // Runs a coroutine to its next yield and waits there until its WaitForSeconds has passed
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                coroutines.Add((owner, routine, time + (wait == null ? 0 : wait.seconds)));
            }
        }

        // Takes an object and its children out of the scene
        internal static void Remove(GameObject gameObject)
        {
            scene.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                Remove(child.gameObject);
            }
        }
    }
}
