// Stand-in for the Unity engine: objects, components and transforms, as the scripts of src/ use them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Copies the tag and each component with its field values into a new scene object.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            // The copy keeps the original's name in this stub, whereas Unity appends "(Clone)".
            // Unity also copies the object's children, which this loop does not.
            var copy = new GameObject(original.name) { tag = original.tag };
            foreach (var component in original.components)
            {
                var type = component.GetType();
                var clone = component is Transform ? copy.transform : copy.AddComponent(type);
                for (; type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.Name != "gameObject" && field.Name != "started")
                            field.SetValue(clone, field.GetValue(component));
            }
            return copy;
        }

        /// <summary>Takes the object out of the scene at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);
    }

    public class GameObject : Object
    {
        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// This stub only sets the flag; Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        Transform parentTransform;

        public Vector3 position
        {
            // Only the parent's position is added here, whereas Unity also applies the parent's
            // rotation and scale.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value + parentTransform.position * -1;
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform = value;
                position = world;
            }
        }

        public void Rotate(Vector3 eulers) => eulerAngles += eulers;

        /// <summary>Moves in the object's own space, turned by its rotation about z.</summary>
        public void Translate(Vector3 translation)
        {
            double angle = eulerAngles.z * Math.PI / 180;
            float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
            position += new Vector3(
                translation.x * cos - translation.y * sin,
                translation.x * sin + translation.y * cos,
                translation.z);
        }
    }
}
