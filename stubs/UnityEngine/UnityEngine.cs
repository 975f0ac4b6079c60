// Stand-in for the Unity engine, which cannot run here and is not rebuilt. It holds only the
// members that the project's code (src/ and example/) calls. It does the real work where that code
// reads a value back: Vector3 arithmetic, a transform hierarchy (translation only), components
// found by type, and a primitive sphere whose renderer's bounds are its scale times a unit
// diameter. Rendering, shading and rotation are not rebuilt.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(d * a.x, d * a.y, d * a.z);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black => new Color(0f, 0f, 0f, 1f);

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public enum PrimitiveType
    {
        Sphere
    }

    // Named by `using Debug = UnityEngine.Debug;`; nothing calls a member of it.
    public class Debug
    {
    }

    public class Object
    {
        // Unity removes the object at the end of the frame; here it leaves its parent at once.
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.transform.parent = null;
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public string name = "New Game Object";

        public Transform transform { get; }

        public GameObject()
        {
            transform = AddComponent<Transform>();
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var primitive = new GameObject();
            primitive.AddComponent<Renderer>();
            return primitive;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    // Parents only translate their children: rotation and scale are not applied down the hierarchy.
    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;

        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        // Like Unity, a new parent keeps the object where it stands in the world.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Transform Find(string name) => children.Find(child => child.gameObject.name == name);

        public void LookAt(Transform target)
        {
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
        }
    }

    public class Camera : Component
    {
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader();
    }

    public class Material : Object
    {
        public Color color;

        public Material(Shader shader)
        {
        }

        public void SetFloat(string name, float value)
        {
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Renderer : Component
    {
        public Material material;

        // A primitive sphere has a unit diameter, so its bounds are its scale.
        public Bounds bounds => new Bounds { size = transform.localScale };
    }

    public class TextMesh : Component
    {
        public string text;
        public float characterSize;
        public int fontSize;
        public Color color;
    }

    public class LineRenderer : Component
    {
        private readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];
    }
}

// openButton.cs names these namespaces with `using`; no type in them is called.
namespace UnityEngine.UI
{
}

namespace UnityEngine.SceneManagement
{
}
