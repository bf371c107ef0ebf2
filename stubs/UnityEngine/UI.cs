// Stand-in for the Unity engine: the UI, event system and analytics types the scripts use. Nothing is drawn;
// the player lists the active texts and presses buttons by name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        /// <summary>Sets the alpha at once: there is no frame to fade over.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            CanvasRenderer canvasRenderer = GetComponent<CanvasRenderer>();
            if (canvasRenderer != null) canvasRenderer.SetAlpha(alpha);
        }
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float value;
        public float maxValue = 1f;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        /// <summary>A listener's exception is logged, as the engine does for script code.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) Engine.Run(() => call());
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

        void OnEnable() { current = this; }

        void OnDisable()
        {
            if (current == this) current = null;
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("[analytics] " + customEventName + " " + string.Join(" ", eventData.Select(pair => pair.Key + "=" + pair.Value)));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Named only by a using in the scripts.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>Named only by a using in the scripts.</summary>
    public interface ISocialPlatform { }
}
