// Stand-in for the game engine's UI layer (UnityEngine.UI and neighbours: events, event-system handlers, Graphic/Image/Text/InputField/Button, layout groups, line renderer); nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor { MiddleCenter = 4 } // the engine's number

    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners in the order added; Invoke calls a snapshot of them.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<Delegate> calls = new List<Delegate>();
        protected void Add(Delegate d) { if (d != null) calls.Add(d); }
        protected Delegate[] Snapshot() => calls.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void Invoke() { foreach (UnityAction a in Snapshot()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Snapshot()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components; they live on RectTransform objects.</summary>
    public class UIBehaviour : MonoBehaviour { }

    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public virtual void SetVerticesDirty() { }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Button : UIBehaviour
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        /// <summary>
        /// Nothing in this stub raises onClick; Unity invokes it when the button is clicked.
        /// </summary>
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : UIBehaviour
    {
        public enum ContentType { EmailAddress = 6 } // the engine's number
        [Serializable] public class SubmitEvent : UnityEvent<string> { }

        string value = "";
        public ContentType contentType;
        public Graphic placeholder;
        /// <summary>
        /// Nothing in this stub raises onEndEdit; Unity fires it when the user finishes editing the
        /// field.
        /// </summary>
        public SubmitEvent onEndEdit = new SubmitEvent();

        public string text
        {
            get => value;
            set => this.value = value ?? "";
        }
    }

    /// <summary>
    /// Layout groups here only hold settings; Unity's arrange the positions and sizes of their
    /// children.
    /// </summary>
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
        public TextAnchor childAlignment;
    }

    public class HorizontalLayoutGroup : LayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize = new Vector2(100, 100);
    }
}

namespace UnityEngine.UI.Extensions
{
    /// <summary>A line through Points (local coordinates); nothing is drawn, so SetVerticesDirty does nothing.</summary>
    public class UILineRenderer : Graphic
    {
        public List<Vector3> Points = new List<Vector3>();
    }
}
