// Stand-in for the Unity engine: Object and GameObject, with prefabs made by code.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // A prefab is copied by running the code that made it again.
        public static T Instantiate<T>(T original) where T : Object
        {
            return Copy(original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T copy = Copy(original);
            Owner(copy).transform.SetParent(parent, false);
            return copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Copy(original);
            Owner(copy).transform.position = position;
            Owner(copy).transform.rotation = rotation;
            return copy;
        }

        static T Copy<T>(T original) where T : Object
        {
            GameObject prefab = Owner(original);
            GameObject copy = new GameObject(prefab.name + "(Clone)");
            prefab.build(copy);
            Engine.Awake(copy);
            return original is GameObject ? copy as T : copy.components.Find(c => c.GetType() == original.GetType()) as T;
        }

        static GameObject Owner(Object obj)
        {
            return obj as GameObject ?? ((Component)obj).gameObject;
        }

        // Leaves the scene at the end of the frame.
        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add(obj);
        }

        public static T FindFirstObjectByType<T>() where T : Object
        {
            foreach (GameObject go in Engine.ActiveObjects())
            {
                T found = go.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();
        internal Action<GameObject> build;

        // A new object stands at the root of the active scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            SceneManager.roots.Add(this);
        }

        // Makes a prefab: it belongs to no scene, and Instantiate runs build again for each copy.
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            GameObject prefab = new GameObject(name) { build = build };
            SceneManager.roots.Remove(prefab);
            build(prefab);
            return prefab;
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)components.Find(c => c is T);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        // Calls the method of that name on every component, as animation events do.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                Engine.Send(component, methodName);
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.ActiveObjects().Find(go => go.name == name);
        }
    }
}
