// Stand-in for Unity's assets (Unity engine, not rebuilt): Resources.Load gives the text files of the
// Resources folder beside the build, the prefabs the host registered, and blank placeholder art.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                GameObject prefab = Engine.Prefab(path);
                if (prefab != null) return prefab;
            }
            // Any path gives a blank texture or sound here, even with no asset behind it; Unity's
            // Resources.Load returns null then.
            if (type == typeof(Texture2D)) return new Texture2D(1, 1) { name = path };
            if (type == typeof(AudioClip)) return new AudioClip { name = path };
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = path };
            return null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public class Texture : Object
    {
    }

    /// <summary>A blank placeholder image.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }

        public void SetPixel(int x, int y, Color color)
        {
        }

        public void Apply()
        {
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Any name gives a shader here; Unity's Shader.Find returns null for an unknown one.
            return new Shader { name = name };
        }
    }

    public class Camera : Behaviour
    {
    }

    /// <summary>A blank placeholder sound.</summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}
