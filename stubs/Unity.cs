// Stand-in for Unity's IL2CPP interop and Il2CppInterop's casts: plain objects in a hierarchy, nothing drawn.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { HideAndDontSave = 61 }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;

        // No scene is ever unloaded here, so every object is kept.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public T Cast<T>() where T : Object => (T)this;

        public T TryCast<T>() where T : Object => this as T;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public new string name => gameObject.name;

        internal Component CopyTo(GameObject go)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = go;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        private readonly List<Component> _components = new();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)_components[0];
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            _components.Add(component);
            return component;
        }

        /// <summary>
        /// Inactive children are searched too here, unlike Unity, whose default skips objects that
        /// are not active.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component =>
            _components.OfType<T>().FirstOrDefault() ??
            transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        // Copies the object with its children and their components.
        public static GameObject Instantiate(GameObject original)
        {
            // The copy keeps the original name, unlike Unity, which appends (Clone) to it.
            var copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            copy._components.AddRange(original._components.Skip(1).Select(c => c.CopyTo(copy)));
            foreach (var child in original.transform.children)
                Instantiate(child.gameObject).transform.parent = copy.transform;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new();
        private Transform _parent;

        public Vector3 localPosition;
        public Quaternion localRotation;

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        public IEnumerator<Object> GetEnumerator() => children.GetEnumerator();
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class Material : Object
    {
        public Shader shader;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, unlike Unity, which returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    // The bundle is a blank placeholder: an asset is made from its path.
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromMemory(byte[] binary) => new AssetBundle();

        public Object LoadAsset(string name)
        {
            var material = new Material { name = Path.GetFileNameWithoutExtension(name) };
            if (name.EndsWith(".mat"))
                return material;
            var prefab = new GameObject(material.name);
            var mesh = new GameObject(material.name);
            mesh.transform.parent = prefab.transform;
            mesh.AddComponent<Renderer>().sharedMaterial = material;
            return prefab;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public static Vector3 zero => default;
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        // Radians, turned about z, then x, then y, as Unity does.
        public static Quaternion EulerRotation(float x, float y, float z)
        {
            var q = System.Numerics.Quaternion.CreateFromYawPitchRoll(y, x, z);
            return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
        }
    }

    public static class Random
    {
        public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
    }
}
