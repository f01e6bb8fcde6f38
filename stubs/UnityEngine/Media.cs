// Stand-in for the Unity engine: the camera, sound that prints what plays, the animator, and
// GUI textures and texts, with blank placeholders for art.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Font : Object
    {
    }

    public class GUIStyle
    {
    }

    public class GUISkin : Object
    {
    }

    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    public enum TextAlignment
    {
        Left,
        Center,
        Right
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Texture texture;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public Color color;
        public Vector2 pixelOffset;
        public TextAlignment alignment;
        public TextAnchor anchor;
    }

    public class Camera : Behaviour
    {
        // The first active camera.
        public static Camera main
        {
            get
            {
                GameObject found = EngineHost.objects.Find(o => o.activeInHierarchy && o.GetComponent<Camera>());
                return found ? found.GetComponent<Camera>() : null;
            }
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool playOnAwake = true;
        double playingUntil = -1;

        // From Play until the clip's length has passed, in unscaled time.
        public bool isPlaying { get { return Time.unscaledTimeD < playingUntil; } }

        public void Play()
        {
            if (!clip) return;
            // loop is never read, so isPlaying ends after one length of the clip; nothing plays
            // the clip on awake either, whatever playOnAwake says.
            playingUntil = Time.unscaledTimeD + clip.length;
            EngineHost.Output.WriteLine("Play " + clip.name + " volume " + volume.ToString("F2"));
        }

        public void PlayOneShot(AudioClip clip)
        {
            EngineHost.Output.WriteLine("PlayOneShot " + clip.name + " volume " + volume.ToString("F2"));
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<int, bool> bools = new Dictionary<int, bool>();

        public static int StringToHash(string name)
        {
            // This gives other ids than Unity's hash.
            int hash = 17;
            foreach (char c in name) hash = hash * 31 + c;
            return hash;
        }

        public void SetBool(int id, bool value)
        {
            bools[id] = value;
        }

        public bool GetBool(int id)
        {
            return bools.TryGetValue(id, out bool value) && value;
        }

        internal override Component Clone()
        {
            Animator clone = (Animator)base.Clone();
            clone.bools = new Dictionary<int, bool>(bools);
            return clone;
        }
    }
}
