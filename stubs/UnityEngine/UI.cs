// Stand-in for the Unity engine: the UI package (graphics, buttons, sliders, layout groups), its
// events and event system, and the ads package's result type. No drawing; a click is its
// button's onClick.Invoke().
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        /// <summary>
        /// Holds runtime listeners only; Unity's UnityEvent also invokes the persistent listeners
        /// set in the Inspector, and this stub has none of those.
        /// </summary>
        private List<UnityAction> m_listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { Listeners.Add(call); }
        public void RemoveListener(UnityAction call) { Listeners.Remove(call); }
        public void RemoveAllListeners() { Listeners.Clear(); }

        List<UnityAction> Listeners { get { return m_listeners ?? (m_listeners = new List<UnityAction>()); } }

        public void Invoke()
        {
            foreach (UnityAction a in Listeners.ToArray())
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; private set; }
        /// <summary>Stand-in-only: what the input driver says of the pointer being over UI.</summary>
        public static bool pointerOverUI;

        protected override void OnEnable() { current = this; }

        /// <summary>
        /// Returns the static flag and does no raycast, unlike Unity, which tests the pointer
        /// against the UI.
        /// </summary>
        public bool IsPointerOverGameObject() { return pointerOverUI; }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The argument is dropped here, while Unity's BaseEventData keeps the event system it was
        /// built with.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_color = Color.white;
        [SerializeField] private Material m_material;

        public Color color { get { return m_color; } set { m_color = value; } }
        public Material material { get { return m_material; } set { m_material = value; } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        [SerializeField] private Sprite m_sprite;
        [SerializeField] private float m_fillAmount = 1;

        public Sprite sprite { get { return m_sprite; } set { m_sprite = value; } }
        public float fillAmount { get { return m_fillAmount; } set { m_fillAmount = Mathf.Clamp01(value); } }

        public void SetNativeSize()
        {
            if (m_sprite != null) rectTransform.sizeDelta = m_sprite.rect.size;
        }
    }

    public class Text : Graphic
    {
        [SerializeField] private string m_text = "";
        public string text { get { return m_text; } set { m_text = value; } }
    }

    public class Shadow : UIBehaviour
    {
        [SerializeField] private Color m_effectColor = new Color(0, 0, 0, 0.5f);
        public Color effectColor { get { return m_effectColor; } set { m_effectColor = value; } }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        [SerializeField] private Graphic m_targetGraphic;
        public Graphic targetGraphic { get { return m_targetGraphic; } set { m_targetGraphic = value; } }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }

    public class Slider : Selectable
    {
        [SerializeField] private float m_minValue = 0, m_maxValue = 1, m_value;

        /// <summary>
        /// Only clamps; Unity's Slider also rounds when wholeNumbers is on and raises
        /// onValueChanged, and neither happens here.
        /// </summary>
        public float value { get { return m_value; } set { m_value = Mathf.Clamp(value, m_minValue, m_maxValue); } }
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour { }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        private bool m_dirty = true;

        public virtual void CalculateLayoutInputHorizontal() { }
        public abstract void CalculateLayoutInputVertical();
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();

        protected void SetDirty() { m_dirty = true; }

        protected override void OnEnable() { SetDirty(); }

        protected virtual void OnTransformChildrenChanged() { SetDirty(); }

        // Unity's layout pass on a dirty group, run by the player loop after LateUpdate.
        internal void Rebuild()
        {
            if (!m_dirty) return;
            m_dirty = false;
            CalculateLayoutInputHorizontal();
            CalculateLayoutInputVertical();
            SetLayoutHorizontal();
            SetLayoutVertical();
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField] private Vector2 m_cellSize = new Vector2(100, 100);
        [SerializeField] private Vector2 m_spacing;

        public Vector2 cellSize { get { return m_cellSize; } set { m_cellSize = value; SetDirty(); } }
        public Vector2 spacing { get { return m_spacing; } set { m_spacing = value; SetDirty(); } }

        public override void CalculateLayoutInputVertical() { }
        public override void SetLayoutHorizontal()
        {
            // Only sets each RectTransform child's size to the cell size; Unity's GridLayoutGroup
            // also places the children in a grid using spacing and padding.
            foreach (Transform child in transform.m_children)
                if (child is RectTransform rt) rt.sizeDelta = m_cellSize;
        }
        public override void SetLayoutVertical() { }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
}
