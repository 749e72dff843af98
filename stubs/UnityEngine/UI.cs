// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems): graphics that
// keep their state, raycasts against screen rects, pointer and drag handler interfaces.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
    }

    public static class RectTransformUtility
    {
        /// <summary>The UI camera maps screen pixels one to one onto world x, y.</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            // The cam argument is ignored in this stub and the rect's corners are read directly as
            // screen pixels; Unity's version uses the camera to project the screen point onto the
            // rect's plane.
            var r = rect.rect;
            var a = rect.TransformPoint(new Vector3(r.x, r.y, 0));
            var b = rect.TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
            return screenPoint.x >= Math.Min(a.x, b.x) && screenPoint.x <= Math.Max(a.x, b.x)
                && screenPoint.y >= Math.Min(a.y, b.y) && screenPoint.y <= Math.Max(a.y, b.y);
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
    }

    public sealed class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
        /// <summary>
        /// This does nothing in this stub, whereas in Unity it resizes the RectTransform to the
        /// sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public sealed class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public sealed class InputField : Behaviour
    {
        public sealed class SubmitEvent
        {
            readonly List<Action<string>> m_Listeners = new List<Action<string>>();
            public void AddListener(Action<string> call) => m_Listeners.Add(call);
            public void Invoke(string text) { foreach (var l in m_Listeners.ToList()) l(text); }
        }
        public string text { get; set; } = "";
        public SubmitEvent onEndEdit { get; } = new SubmitEvent();
    }

    public sealed class ScrollRect : Behaviour { }

    public sealed class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
        public void Reset() { position = Vector2.zero; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        private void OnEnable() { current = this; }
        private void OnDisable() { if (current == this) current = null; }

        /// <summary>Active objects with a raycast-target graphic whose screen rect holds the point, top-most first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var go in Engine.Hierarchy().Reverse())
            {
                if (!go.activeInHierarchy || !(go.transform is RectTransform rect)) continue;
                if (!go.GetComponents<UI.Graphic>().Any(g => g.enabled && g.raycastTarget)) continue;
                if (RectTransformUtility.RectangleContainsScreenPoint(rect, eventData.position, null))
                    raycastResults.Add(new RaycastResult { gameObject = go });
            }
        }
    }
}
