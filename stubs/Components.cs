// Stand-in for Unity's built-in components and services (Rigidbody2D, Collider2D, Animator,
// Camera, SpriteRenderer, Sprite, Material, TrailRenderer, AudioListener, Input, Application,
// PlayerPrefs): they hold their values; nothing is drawn or played.
namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyConstraints2D { None = 0, FreezeAll = 7 }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum KeyCode { Space }

    /// <summary>
    /// Mass 1: a force is added to velocity as an impulse. Engine makes a dynamic, unfrozen body
    /// fall and move.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;
        public RigidbodyType2D bodyType;
        internal float angularVelocity;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
        }

        public void AddTorque(float torque, ForceMode2D mode)
        {
            angularVelocity += torque;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        /// <summary>The state it last played.</summary>
        public string state;

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera on the object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool enabled = true;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class TrailRenderer : Component
    {
        public Color startColor = Color.white, endColor = Color.white;
        public float widthMultiplier = 1;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Input
    {
        /// <summary>True while the host holds the key.</summary>
        public static bool GetKey(KeyCode key) => Engine.Held.Contains(key);
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            System.Console.WriteLine("open " + url);
        }
    }

    /// <summary>Kept in memory, in Engine.Prefs; the host may load and save them.</summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key) => Engine.Prefs.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Engine.Prefs[key] = value;
        }
    }
}
