// Stands in for the Unity engine, which can't run here: the built-in components that the game's
// scripts use, and scene loading.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>The camera on an active object tagged "MainCamera".</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");
    }

    public class SpriteRenderer : Component
    {
        public Color color = new(1, 1, 1);
    }

    /// <summary>Keeps its parameters so that they can be read back; a trigger is taken up on the next frame.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> values = new();
        readonly List<string> triggers = new();

        public void SetBool(string name, bool value) => values[name] = value ? 1 : 0;
        public void SetInteger(string name, int value) => values[name] = value;
        public void SetTrigger(string name)
        {
            values[name] = 1;
            triggers.Add(name);
        }
        public bool GetBool(string name) => GetInteger(name) != 0;
        public int GetInteger(string name) => values.GetValueOrDefault(name);

        internal void TakeTriggers()
        {
            foreach (var name in triggers)
                values[name] = 0;
            triggers.Clear();
        }
    }

    /// <summary>Mass 1, gravity -9.81; a kinematic body is left where its parent carries it.</summary>
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        internal Vector3 velocity;
        public void AddForce(Vector2 force) => velocity += (Vector3)force * Time.deltaTime;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>A box of its size, moved by its offset, scaled by its object's world scale.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new(1, 1);
        public Vector2 offset;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Replaces the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.next = sceneName;
    }
}
