// Stand-in for the Unity engine: particles, canvases, camera, and the UI and TextMesh Pro components.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public class CollisionModule
        {
            public float bounce;
            public float lifetimeLoss;
        }

        public class MainModule
        {
            public float startSpeed;
        }

        public CollisionModule collision = new CollisionModule();
        public MainModule main = new MainModule();
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
    }

    public class Canvas : Component
    {
        public Camera worldCamera;
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get { return Object.FindFirstObjectByType<Camera>(); }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
        /// <summary>
        /// A plain Action here, while Unity's Button has a UnityEvent with AddListener; assigning a
        /// new handler replaces the old one.
        /// </summary>
        public Action onClick;
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text = "";

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_InputField : UnityEngine.Component
    {
        public string text = "";
        public Action<string> onSelect;
        public Action<string> onEndEdit;
    }
}
