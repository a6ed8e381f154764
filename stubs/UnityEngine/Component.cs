// Stand-in for the Unity engine: Component, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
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
        internal bool started;

        // Runs the coroutine to its first yield; the frames resume it.
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing here, while Unity's StartCoroutine returns a Coroutine.
            Engine.Resume(new Engine.Routine { owner = this, routine = routine });
        }
    }

    // Rotation is kept as Euler angles; position is the parent's plus localPosition.
    public class Transform : Component, IEnumerable
    {
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Quaternion euler;
        List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // Only the localPositions are summed; the parents' rotation and scale are ignored,
            // while Unity's Transform applies them.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation
        {
            get { return euler; }
            set { euler = new Quaternion { eulerAngles = Wrap(value.eulerAngles) }; }
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = new Quaternion { eulerAngles = euler.eulerAngles + eulers };
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (parent == null)
            {
                SceneManagement.SceneManager.roots.Remove(gameObject);
            }
            else parent.children.Remove(this);
            parent = newParent;
            if (parent == null)
            {
                SceneManagement.SceneManager.roots.Add(gameObject);
            }
            else parent.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        // Finds a child by a path of names, such as "ErrorMessages/NoTime".
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string name in path.Split('/'))
            {
                found = found?.children.Find(child => child.gameObject.name == name);
            }
            return found;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        static Vector3 Wrap(Vector3 angles)
        {
            return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z));
        }

        static float Wrap(float angle)
        {
            return (angle % 360 + 360) % 360;
        }
    }
}
