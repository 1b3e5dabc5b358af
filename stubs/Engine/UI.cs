// Stands in for the Unity engine's UnityEngine.UI and UnityEngine.EventSystems pieces.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class Toggle : MonoBehaviour
    {
        private bool _isOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>A change calls onValueChanged.</summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn != value)
                {
                    _isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);

        public Vector2 spacing { get; set; }
    }

    /// <summary>
    /// Hits each active graphic under it whose RectTransform, read as a screen rect of sizeDelta
    /// around its position, holds the point.
    /// </summary>
    public class GraphicRaycaster : MonoBehaviour
    {
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            foreach (var graphic in GetComponentsInChildren<Graphic>())
            {
                if (graphic.transform is RectTransform rect && Math.Abs(eventData.position.x - rect.position.x) <= rect.sizeDelta.x / 2f
                    && Math.Abs(eventData.position.y - rect.position.y) <= rect.sizeDelta.y / 2f)
                {
                    // Each hit appends an empty RaycastResult with no object or depth, so callers
                    // can count hits but cannot tell which graphic was hit. Unity fills in these
                    // results and sorts them.
                    resultAppendList.Add(new RaycastResult());
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public class EventSystem : MonoBehaviour
    {
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
    }
}
