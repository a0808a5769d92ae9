// Stand-in for the Unity engine (not Unity's code): drawing, sound and post-processing as plain
// value holders; nothing is rendered or played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class Renderer : Behaviour { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;
        public static Camera main => Engine.Find<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        // The screen is 1920 x 1080; the camera is orthographic.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / 1920f - 0.5f) * 2 * orthographicSize * 1920f / 1080f,
                c.y + (p.y / 1080f - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public IEnumerable<KeyValuePair<string, bool>> parameters => bools;
    }

    public class ParticleSystem : Component
    {
        public int maxParticles = 1000;
        public Sprite shapeSprite;
        public Vector3 shapeScale = Vector3.one;
        bool cleared;

        // Full at maxParticles until cleared.
        public int particleCount => cleared ? 0 : maxParticles;
        /// <summary>
        /// Clearing lasts for good here, while in Unity a playing system goes on emitting new
        /// particles after Clear.
        /// </summary>
        public void Clear() => cleared = true;
        public MainModule main => new MainModule { system = this };
        public ShapeModule shape => new ShapeModule { system = this };

        public struct MainModule
        {
            internal ParticleSystem system;
            public int maxParticles { get => system.maxParticles; set => system.maxParticles = value; }
        }

        public struct ShapeModule
        {
            internal ParticleSystem system;
            public Sprite sprite { get => system.shapeSprite; set => system.shapeSprite = value; }
            public Vector3 scale { get => system.shapeScale; set => system.shapeScale = value; }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, panStereo, spatialBlend;
        public bool loop, playOnAwake;
        bool playing;
        float since;

        // A sound that does not loop ends when its clip has played through.
        public bool isPlaying => playing && (loop || clip == null || Time.unscaledTime - since < clip.length);
        public void Play() { playing = true; since = Time.unscaledTime; }
        public void Stop() => playing = false;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}

namespace UnityEngine.Rendering
{
    public class DebugUI { }

    public class Volume : Behaviour
    {
        public VolumeProfile profile;
    }

    public class VolumeProfile : Object
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();
        public T Add<T>() where T : VolumeComponent, new()
        {
            var c = new T();
            components.Add(c);
            return c;
        }
        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }

    public class VolumeComponent { }

    public class VolumeParameter<T>
    {
        public T value;
        public bool overrideState;
        public void Override(T x) { overrideState = true; value = x; }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class ColorAdjustments : VolumeComponent
    {
        public VolumeParameter<float> postExposure = new VolumeParameter<float>();
        public VolumeParameter<float> saturation = new VolumeParameter<float>();
        public VolumeParameter<Color> colorFilter = new VolumeParameter<Color>();
    }

    public class Vignette : VolumeComponent
    {
        public VolumeParameter<float> intensity = new VolumeParameter<float>();
    }

    public class FilmGrain : VolumeComponent
    {
        public VolumeParameter<float> intensity = new VolumeParameter<float>();
    }

    public class Light2D : Behaviour
    {
        public float intensity = 1;
        public float pointLightOuterRadius = 1;
    }
}
