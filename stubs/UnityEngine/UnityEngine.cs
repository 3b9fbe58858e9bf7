// Stand-in for the Unity engine's core API (namespace UnityEngine), written from what the scripts call:
// not Unity's code, and no renderer. One scene of GameObjects, their components, frames and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = original.copy();
            clone.name = original.name + "(Clone)";
            Player.enable(clone);
            return clone;
        }

        // The scripts destroy only GameObjects: the object leaves the scene with its children.
        public static void Destroy(Object obj)
        {
            // The object leaves the scene at once and no OnDisable or OnDestroy is called; Unity
            // destroys at the end of the current frame and calls both.
            GameObject gameObject = (GameObject)obj;
            gameObject.transform.SetParent(null, false);
            gameObject.remove();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return Player.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        /// <summary>
        /// Every GameObject made with this constructor gets a RectTransform here; in Unity it gets
        /// a plain Transform.
        /// </summary>
        public GameObject(string name) : this(name, new RectTransform())
        {
        }

        GameObject(string name, Transform transform)
        {
            this.name = name;
            this.transform = transform;
            transform.gameObject = this;
            components.Add(transform);
            Player.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Setting the object inactive calls nothing here, while Unity calls OnDisable on its
            // behaviours.
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive)
            {
                Player.enable(this);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Player.wake(behaviour);
            }
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that no active object carries gives null here; Unity throws when the tag is
            // not defined in the project.
            return Player.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        // Instantiate: the object, its children and their components with their field values, as a root object.
        internal GameObject copy()
        {
            GameObject clone = new GameObject(name, (Transform)transform.copy()) { tag = tag, activeSelf = activeSelf };
            foreach (Component component in components.Skip(1))
            {
                Component copied = component.copy();
                copied.gameObject = clone;
                clone.components.Add(copied);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.copy().transform.SetParent(clone.transform, false);
            }
            return clone;
        }

        internal void remove()
        {
            Player.objects.Remove(this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.remove();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Player.coroutines.Add(coroutine);
            Player.resume(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            Player.coroutines.RemoveAll(c => c.owner == this);
        }

        internal override Component copy()
        {
            MonoBehaviour behaviour = (MonoBehaviour)base.copy();
            behaviour.awoken = behaviour.started = false;
            return behaviour;
        }
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            // worldPositionStays is ignored, since no positions are kept.
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        internal override Component copy()
        {
            Transform transform = (Transform)base.copy();
            transform.parent = null;
            transform.children = new List<Transform>();
            return transform;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin, offsetMax;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // rect and pivot are ignored; the sprite keeps only the texture.
            return new Sprite { texture = texture };
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0, 1);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Time.time moves only in Player.runFrames, by a fixed 0.02 a frame, unlike Unity's real
        /// elapsed time.
        /// </summary>
        public static float time { get; internal set; }
    }

    public class YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float resumeAt;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static bool runInBackground;
        internal static NetworkReachability? reachability;

        // The machine's network, unless a test has set it.
        public static NetworkReachability internetReachability
        {
            // Unity's internetReachability has no setter; here a set value overrides the machine's
            // state until Player.reset.
            get { return reachability ?? (NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable); }
            set { reachability = value; }
        }
    }

    // The host's side, which Unity's player does: the scene, its frames and coroutines.
    public static class Player
    {
        public const float frameTime = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static int frameCount = -1;

        public static void reset()
        {
            objects.Clear();
            coroutines.Clear();
            frameCount = -1;
            Time.time = 0;
            Application.reachability = null;
            Video.VideoPlayer.prepareTime = 0;
        }

        // The first call wakes the whole scene (Awake, OnEnable); each frame runs Start, Update and the coroutines.
        public static void runFrames(int count)
        {
            if (frameCount < 0)
            {
                frameCount = 0;
                objects.Where(o => o.transform.parent == null).ToList().ForEach(enable);
            }
            for (int i = 0; i < count; i++)
            {
                frameCount++;
                foreach (MonoBehaviour behaviour in behaviours().Where(b => !b.started))
                {
                    behaviour.started = true;
                    call(behaviour, "Start");
                }
                foreach (MonoBehaviour behaviour in behaviours())
                {
                    call(behaviour, "Update");
                }
                foreach (Coroutine coroutine in coroutines.ToList())
                {
                    if (coroutines.Contains(coroutine) && coroutine.frame < frameCount && Time.time >= coroutine.resumeAt)
                    {
                        resume(coroutine);
                    }
                }
                Time.time += frameTime;
            }
        }

        static List<MonoBehaviour> behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void enable(GameObject gameObject)
        {
            if (frameCount < 0 || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                wake(behaviour);
                call(behaviour, "OnEnable");
            }
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                enable(child.gameObject);
            }
        }

        internal static void wake(MonoBehaviour behaviour)
        {
            if (frameCount >= 0 && !behaviour.awoken && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.awoken = true;
                call(behaviour, "Awake");
            }
        }

        internal static void resume(Coroutine coroutine)
        {
            coroutine.frame = frameCount;
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            // Only WaitForSeconds delays. Any other yielded value, including a Coroutine or an
            // AsyncOperation, resumes on the next frame, whereas Unity waits for those to finish.
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
        }

        static void call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            info?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
