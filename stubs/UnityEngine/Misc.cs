// Stand-in for the Unity engine (UnityEngine): Time, Debug, PlayerPrefs, GUILayout, Application, yield
// instructions, attributes, and the plain components the scripts touch (colliders, Rigidbody, renderers,
// audio, animation, particles, camera). Media components only keep their state; nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Host.inFixedStep ? fixedDeltaTime : Host.deltaTime; } }
        public static float unscaledDeltaTime { get { return Host.unscaledDeltaTime; } }
        public static float time { get { return Host.time; } }
        public static float unscaledTime { get { return Host.unscaledTime; } }
        /// <summary>
        /// Fixed at 0.02 with no setter, whereas Unity lets scripts assign fixedDeltaTime.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }

        public static float timeScale
        {
            get { return Host.timeScale; }
            set { Host.timeScale = value; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            Host.Log.Add(line);
            if (Host.Echo)
            {
                Console.WriteLine(line);
            }
        }

        public static void LogError(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            Host.Errors.Add(line);
            Host.Log.Add(line);
            Console.Error.WriteLine(line);
        }

        public static void LogException(Exception exception)
        {
            LogError(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the life of the process and are never written out, unlike
        /// Unity, which stores PlayerPrefs on disk between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    // The stand-in's screen: the labels drawn in this frame's OnGUI are kept in Host.GuiLabels.
    public static class GUILayout
    {
        public static void Label(string text)
        {
            Host.GuiLabels.Add(text);
        }

        public static void Space(float pixels)
        {
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            Host.RequestScene(name);
        }

        public static void LoadLevel(int index)
        {
            Host.RequestScene(Host.SceneName(index));
        }
    }

    public enum KeyCode
    {
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultExecutionOrder : Attribute
    {
        public DefaultExecutionOrder(int order)
        {
            this.order = order;
        }

        public int order { get; private set; }
    }

    // Physics

    public class Collider : Component
    {
        public bool enabled = true;

        // The size of the box the stand-in physics tests, before the object's lossyScale.
        internal virtual Vector3 BoxSize
        {
            get { return Vector3.one; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 BoxSize
        {
            get { return size; }
        }
    }

    public class MeshCollider : Collider
    {
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public RigidbodyConstraints constraints;
    }

    // Rendering

    public class Material : Object
    {
        public Color color = Color.white;

        public Material()
        {
        }

    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material instance;

        public Material material
        {
            get
            {
                if (instance == null)
                {
                    // A new white Material is made on first access, whereas Unity's
                    // renderer.material returns a copy of the renderer's shared material.
                    instance = new Material();
                }
                return instance;
            }
            set { instance = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Sprite : Object
    {
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000f;
    }

    // Audio, animation and particles

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float startedAt = float.NegativeInfinity;

        public bool isPlaying
        {
            get { return clip != null && Time.unscaledTime - startedAt < clip.length; }
        }

        public void Play()
        {
            if (enabled && gameObject.activeInHierarchy)
            {
                startedAt = Time.unscaledTime;
            }
        }

        public void Stop()
        {
            startedAt = float.NegativeInfinity;
        }

    }

    public class Animator : Behaviour
    {
    }

    public class Animation : Behaviour
    {
        // The clips played, in order: the stand-in's record of what would be shown.
        public readonly List<string> played = new List<string>();

        public bool Play(string animation)
        {
            played.Add(animation);
            // Always reports success and records the name, even for a clip that does not exist,
            // whereas Unity returns false when the named animation cannot be played.
            return true;
        }
    }

    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }

        public void Emit(int count)
        {
            // The count only grows because particles here never expire, unlike Unity, where
            // emitted particles die when their lifetime ends.
            particleCount += count;
        }
    }
}
