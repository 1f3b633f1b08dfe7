// Stand-in for Unity's UI (UnityEngine.UI), events (UnityEngine.Events) and scene namespace.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
            {
                call();
            }
        }

        // An instance keeps the listeners bound to objects, as the inspector binds them, re-pointed
        // at the copies; listeners added by code are not copied.
        internal UnityEvent CloneFor(Dictionary<Object, Object> map)
        {
            var e = new UnityEvent();
            foreach (UnityAction call in listeners.Where(c => c.Target is Object))
            {
                e.listeners.Add((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), Object.RemapTarget(call.Target, map), call.Method));
            }
            return e;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    internal static class SceneManager
    {
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// A plain field: values outside 0 to 1 are kept and no change event fires, unlike Unity,
        /// whose Slider clamps value to its range and raises onValueChanged.
        /// </summary>
        public float value;
    }

    public class GraphicRaycaster : Behaviour
    {
    }
}
