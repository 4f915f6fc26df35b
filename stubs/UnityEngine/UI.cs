// Stand-in for Unity UI, TextMeshPro, the EventSystems drag callbacks and Unity Analytics (not their
// code): the UI keeps what the game writes to it so that it can be read back; Analytics records events.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        Material instance;
        public Color color { get; set; } = Color.white;
        public Material material { get { return instance ?? (instance = new Material()); } set { instance = value; } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        internal override void AfterClone() { base.AfterClone(); instance = instance == null ? null : new Material { color = instance.color, mainTexture = instance.mainTexture }; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        /// <summary>
        /// Empty here; Unity resizes the RectTransform to the sprite's size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        /// <summary>
        /// Not clamped here, unlike Unity's Slider, which keeps value within its minimum and
        /// maximum.
        /// </summary>
        public float value { get; set; }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text { get; set; } = "";
    }

    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }

    public class TMP_InputField : UnityEngine.UI.Selectable
    {
        /// <summary>Host: the field that has the keyboard focus.</summary>
        public static TMP_InputField focused;
        public string text { get; set; } = "";
        public void ActivateInputField() { focused = this; }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class AnalyticsEvent
    {
        /// <summary>Host: the events sent, by name.</summary>
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Sent = new List<KeyValuePair<string, IDictionary<string, object>>>();
        public static AnalyticsResult Custom(string customEventName, IDictionary<string, object> eventData = null)
        {
            Sent.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
            // Always Ok in this stub; Unity can return other results, for example when analytics
            // is disabled.
            return AnalyticsResult.Ok;
        }
    }
}
