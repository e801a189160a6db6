// Stand-in for the Unity engine (not Unity): cameras, sound, particles, animation, colliders, renderers
// and assets. Nothing is drawn or heard: what plays is recorded in EngineHost.Plays for the host's screen.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Shader replacementShader { get; private set; }

        public void SetReplacementShader(Shader shader, string replacementTag)
        {
            // The tag is ignored here, while Unity uses it to pick which subshader of the
            // replacement shader draws each object.
            replacementShader = shader;
        }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Texture : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class Animation : Behaviour
    {
        public bool Play() { return Play("default"); }

        public bool Play(string animation)
        {
            EngineHost.Plays.Add(name + ": animation " + animation);
            return true;
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            EngineHost.Plays.Add(name + ": particles");
        }

        /// <summary>
        /// Does nothing here, while Unity's Stop halts emission.
        /// </summary>
        public void Stop() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            EngineHost.Plays.Add(name + ": sound " + (clip == null ? "(none)" : clip.name));
        }

        public void Stop() { isPlaying = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public static class Resources
    {
        // The file of that path under the resources folder, whatever its extension; null when missing.
        public static Object Load(string path)
        {
            string dir = Path.Combine(EngineHost.ResourcesPath, Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                : null;
            if (file == null) return null;
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".wav":
                    return new AudioClip { name = name };
                case ".png":
                    return new Texture { name = name };
                default:
                    return new TextAsset { name = name, text = File.ReadAllText(file) };
            }
        }
    }

    public class AssetBundle : Object
    {
        /// <summary>
        /// Always null here, while Unity returns the named asset when the bundle holds it.
        /// </summary>
        public Object Load(string name) { return null; }
    }

    // Downloads are not made here: a request ends at once with an error.
    public class WWW
    {
        public WWW(string url) { error = "no download in this engine stand-in: " + url; }
        public string error { get; private set; }
        public AssetBundle assetBundle { get { return null; } }
    }
}
