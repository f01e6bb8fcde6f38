// Stand-in for the Unity engine: the player loop, for the host (example/ and tests/) to drive.
// It loads a scene, runs frames of a fixed length, delivers the host's clicks and keys, and
// prints the screen as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameLength = 0.02f;
        const float FixedStep = 0.02f;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double time;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Object> toDestroy = new List<Object>();
        static List<Routine> routines = new List<Routine>();
        static List<KeyCode> keys = new List<KeyCode>();
        static List<Vector2> clicks = new List<Vector2>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool playing;
        static double physicsTime;
        internal static bool quitting;

        // Where the engine prints: sounds, Debug.Log and the screen.
        public static TextWriter Output = Console.Out;
        public static bool quit;
        public static int frameCount;

        // Everything is destroyed and time starts again; the host then makes the scene's objects.
        public static void LoadScene()
        {
            // All objects go, including those passed to DontDestroyOnLoad, which Unity keeps
            // across a scene load.
            foreach (GameObject o in objects) o.destroyed = true;
            foreach (MonoBehaviour b in behaviours) b.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            toDestroy.Clear();
            routines.Clear();
            keys.Clear();
            clicks.Clear();
            playing = quit = quitting = false;
            physicsTime = 0;
            frameCount = 0;
            Time.Reset();
            PlayerPrefs.Forget();
        }

        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
        }

        // A click at a screen point, in pixels from the bottom left.
        public static void Click(float x, float y)
        {
            clicks.Add(new Vector2(x, y));
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameLength) && !quit; i++) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            playing = true;
            AwakePending();
            foreach (MonoBehaviour b in Live())
            {
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }

            // Every frame is exactly FrameLength long, whereas Unity's frame time varies.
            Time.Advance(FrameLength);
            while (physicsTime + FixedStep <= Time.timeD + 1e-6)
            {
                physicsTime += FixedStep;
                foreach (MonoBehaviour b in Live()) if (b.started) Call(b, "FixedUpdate");
                Rigidbody.Step(FixedStep);
            }

            Input.down.AddRange(keys);
            keys.Clear();
            foreach (Vector2 point in clicks.ToArray()) DeliverClick(point);
            clicks.Clear();

            foreach (MonoBehaviour b in Live()) if (b.started) Call(b, "Update");

            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame <= frameCount && r.time <= Time.timeD + 1e-6) Resume(r);
            }
            Input.down.Clear();

            foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();

            if (quitting && !quit)
            {
                foreach (MonoBehaviour b in behaviours.ToArray()) Call(b, "OnApplicationQuit");
                quit = true;
            }
        }

        // Awake for each behaviour that is active and has had none; before the first frame it waits.
        internal static void AwakePending()
        {
            // Unity wakes a behaviour at once in AddComponent or SetActive; here none wakes before
            // the first Frame.
            if (!playing) return;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.awoken && b && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
        }

        static MonoBehaviour[] Live()
        {
            return behaviours.Where(b => b && b.enabled && b.awoken && b.gameObject.activeInHierarchy).ToArray();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Resume(new Routine { owner = owner, body = body });
        }

        static void Resume(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.frame = frameCount + 1;
            r.time = wait == null ? 0 : Time.timeD + wait.seconds;
            if (!routines.Contains(r)) routines.Add(r);
        }

        static void DeliverClick(Vector2 point)
        {
            GUITexture top = null;
            foreach (GameObject o in objects.ToArray())
            {
                GUITexture t = o.GetComponent<GUITexture>();
                if (t && t.enabled && o.activeInHierarchy && t.pixelInset.Contains(point)
                    && (!top || o.transform.position.z > top.transform.position.z)) top = t;
            }
            if (top)
            {
                top.gameObject.SendMessage("OnMouseDown");
                return;
            }
            foreach (GameObject o in objects.ToArray())
            {
                // With no GUI texture hit, every active object with a collider gets OnMouseDown
                // wherever the click lands; Unity sends it only to the collider under the pointer.
                if (o && o.activeInHierarchy && o.GetComponent<Collider>()) o.SendMessage("OnMouseDown");
            }
        }

        static void DestroyNow(Object o)
        {
            Component c = o as Component;
            if (c != null)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                behaviours.Remove(c as MonoBehaviour);
                return;
            }
            GameObject g = (GameObject)o;
            g.transform.parent = null;
            Forget(g);
        }

        static void Forget(GameObject g)
        {
            foreach (Transform child in g.transform) Forget(child.gameObject);
            g.destroyed = true;
            objects.Remove(g);
            foreach (Component c in g.components)
            {
                c.destroyed = true;
                behaviours.Remove(c as MonoBehaviour);
            }
        }

        // Calls a message method, private ones too: with the value, or with nothing where it takes none.
        internal static void Call(MonoBehaviour target, string name, object value = null)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[key] = method;
            }
            if (method == null) return;
            object[] args = method.GetParameters().Length == 1 ? new[] { value } : null;
            // An exception from a script leaves Frame and stops the host, while Unity logs it and
            // goes on with the next script.
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // The screen as text: the GUI, top layer first, then each active root or collider.
        public static string Screen()
        {
            StringBuilder text = new StringBuilder();
            IEnumerable<GameObject> layers = objects.Where(o => o.activeInHierarchy).OrderByDescending(o => o.transform.position.z);
            foreach (GameObject o in layers)
            {
                GUITexture t = o.GetComponent<GUITexture>();
                if (t && t.enabled) text.AppendLine("GUITexture " + o.name + " " + t.pixelInset + " " + (t.texture ? t.texture.name : "none"));
                GUIText label = o.GetComponent<GUIText>();
                if (label && label.enabled) text.AppendLine("GUIText " + o.name + " " + label.pixelOffset + " \"" + label.text + "\"");
            }
            foreach (GameObject o in objects)
            {
                if (!o.activeInHierarchy || o.GetComponent<GUITexture>() || o.GetComponent<GUIText>()) continue;
                if (o.transform.parent == null || o.GetComponent<Collider>())
                    text.AppendLine("Object " + o.name + " " + o.transform.position + " " + o.transform.rotation);
            }
            return text.ToString();
        }
    }
}
