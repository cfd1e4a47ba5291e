// Stand-in for the Unity engine: the objects and components that the scripts use, with no renderer behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Only a GameObject is accepted here, and a component makes the cast throw; Unity also
        /// takes a component and keeps its object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).dontDestroyOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            // Deactivating sends no OnDisable here, unlike Unity.
            bool enabling = value && !activeSelf;
            activeSelf = value;
            if (enabling)
                Engine.Enable(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
    }

    public class Camera : Component
    {
        public float orthographicSize;

        public static Camera main
        {
            // Returns any active camera, unlike Unity, which looks for an enabled one tagged
            // MainCamera.
            get { return FindObjectOfType<Camera>(); }
        }
    }

    public class LineRenderer : Component
    {
        public Material material = new Material();
        public Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count)
        {
            positions = new Vector3[count];
        }

        public void SetPositions(Vector3[] values)
        {
            Array.Copy(values, positions, positions.Length);
        }
    }

    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public Color GetColor(string name)
        {
            return colors.GetValueOrDefault(name);
        }
    }

    public class CanvasGroup : Component
    {
        public bool interactable = true;
    }
}
