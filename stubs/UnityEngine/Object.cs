// Stand-in for the Unity engine: the base of every engine object, with destroy, copy and the
// null-or-destroyed test that `if (obj)` makes.
namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj) EngineHost.toDestroy.Add(obj);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(true);
            return copy;
        }

        // There is one scene, so nothing needs keeping.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public override string ToString()
        {
            return name;
        }
    }
}
