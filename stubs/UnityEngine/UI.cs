// Stand-in for the Unity engine (UnityEngine.UI): UI components that hold state and raise events; nothing
// is drawn. Also the UI-side types Unity keeps in UnityEngine: AddComponentMenu, CanvasGroup, TextGenerator.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public readonly string componentMenu;
        public readonly int componentOrder;
        public AddComponentMenu(string menuName) : this(menuName, 0) { }
        public AddComponentMenu(string menuName, int order) { componentMenu = menuName; componentOrder = order; }
    }

    /// <summary>Holds the alpha of a UI group (0..1).</summary>
    public sealed class CanvasGroup : Component
    {
        [SerializeField] float m_Alpha = 1f;
        public float alpha { get { return m_Alpha; } set { m_Alpha = value < 0f ? 0f : value > 1f ? 1f : value; } }
    }

    /// <summary>The text layout of a Text; nothing is laid out, so best fit keeps the font size.</summary>
    public class TextGenerator
    {
        readonly UI.Text owner;
        internal TextGenerator(UI.Text owner) { this.owner = owner; }

        public int fontSizeUsedForBestFit { get { return owner.fontSize; } }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; SetVerticesDirty(); } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public virtual void SetVerticesDirty() { }
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; SetVerticesDirty(); } }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = string.Empty;
        [SerializeField] int m_FontSize = 14;
        [SerializeField] bool m_BestFit;
        [SerializeField] int m_MaxSize = 40;
        TextGenerator m_Generator;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; SetVerticesDirty(); } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public bool resizeTextForBestFit { get { return m_BestFit; } set { m_BestFit = value; } }
        public int resizeTextMaxSize { get { return m_MaxSize; } set { m_MaxSize = value; } }
        public TextGenerator cachedTextGenerator { get { return m_Generator ?? (m_Generator = new TextGenerator(this)); } }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color disabledColor;
        public float colorMultiplier;
        public float fadeDuration;

        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = Color.white,
                    highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f),
                    pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f),
                    disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f),
                    colorMultiplier = 1f,
                    fadeDuration = 0.1f,
                };
            }
        }
    }

    /// <summary>
    /// Keeps its selection state (Disabled when not interactable, Pressed while a pointer is down, else
    /// Normal) and calls DoStateTransition when it changes while active, and on enable. The base
    /// transition multiplies targetGraphic's own colour by the state's colour at once; a colour set on
    /// the graphic by others becomes the new own colour.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        protected enum SelectionState { Normal, Highlighted, Pressed, Disabled }

        [SerializeField] ColorBlock m_Colors = ColorBlock.defaultColorBlock;
        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;

        bool isPointerDown;
        SelectionState m_State;
        Graphic m_Tinted;
        Color m_OwnColor, m_Applied;

        public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; Evaluate(true, false); } }

        /// <summary>The graphic tinted; when unset, the object's own Graphic.</summary>
        public Graphic targetGraphic
        {
            get { if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>(); return m_TargetGraphic; }
            set { m_TargetGraphic = value; Evaluate(true, true); }
        }

        public virtual bool IsInteractable() { return m_Interactable; }

        protected SelectionState currentSelectionState { get { return m_State; } }

        protected override void OnEnable()
        {
            base.OnEnable();
            isPointerDown = false;
            Evaluate(true, true);
        }

        protected override void OnDisable()
        {
            isPointerDown = false;
            m_State = SelectionState.Normal;
            Graphic g = m_Tinted;
            if (g != null && g.color.Equals(m_Applied)) g.color = m_OwnColor;
            m_Tinted = null;
            base.OnDisable();
        }

        void Evaluate(bool force, bool instant)
        {
            // Highlighted is never chosen here because pointer enter and exit are not handled.
            // Unity's Selectable also tracks hover and selection.
            SelectionState state = !IsInteractable() ? SelectionState.Disabled
                : isPointerDown ? SelectionState.Pressed : SelectionState.Normal;
            bool changed = state != m_State;
            m_State = state;
            if ((changed || force) && IsActive()) DoStateTransition(state, instant);
        }

        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            Graphic g = targetGraphic;
            if (g == null) return;
            Color tint;
            switch (state)
            {
                case SelectionState.Highlighted: tint = m_Colors.highlightedColor; break;
                case SelectionState.Pressed: tint = m_Colors.pressedColor; break;
                case SelectionState.Disabled: tint = m_Colors.disabledColor; break;
                default: tint = m_Colors.normalColor; break;
            }
            if (g != m_Tinted || !g.color.Equals(m_Applied)) { m_Tinted = g; m_OwnColor = g.color; }
            float k = m_Colors.colorMultiplier;
            m_Applied = new Color(m_OwnColor.r * tint.r * k, m_OwnColor.g * tint.g * k, m_OwnColor.b * tint.b * k, m_OwnColor.a * tint.a * k);
            // Here the tint is written straight into Graphic.color. Unity's colour-tint transition
            // cross-fades the canvas renderer's colour over fadeDuration and leaves Graphic.color
            // as it was set.
            g.color = m_Applied;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            // Any pointer button counts as a press here. Unity's Selectable ignores buttons other
            // than the left one.
            isPointerDown = true;
            Evaluate(false, false);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            isPointerDown = false;
            Evaluate(false, false);
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // This stub invokes onClick for a click with any button. Unity's Button reacts only to
            // the left button.
            if (IsActive() && IsInteractable()) m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // This stub flips the toggle on a click with any button and has no toggle group.
            // Unity's Toggle reacts only to the left button and can belong to a ToggleGroup.
            if (IsActive() && IsInteractable()) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public float minValue { get { return m_MinValue; } set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); } }
        public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); } }
        public float value { get { return m_Value; } set { Set(value); } }

        void Set(float input)
        {
            float v = input < m_MinValue ? m_MinValue : input > m_MaxValue ? m_MaxValue : input;
            if (v == m_Value) return;
            m_Value = v;
            m_OnValueChanged.Invoke(v);
        }
    }

    [Serializable]
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Color32 color;
        public Vector2 uv0;
        public Vector2 uv1;
    }

    public interface IVertexModifier { void ModifyVertices(List<UIVertex> verts); }

    public abstract class BaseVertexEffect : UIBehaviour, IVertexModifier
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }
        public abstract void ModifyVertices(List<UIVertex> verts);
    }

    public class Shadow : BaseVertexEffect
    {
        [SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);
        [SerializeField] bool m_UseGraphicAlpha = true;

        public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; Dirty(); } }

        /// <summary>Each axis kept within -600..600.</summary>
        public Vector2 effectDistance
        {
            get { return m_EffectDistance; }
            set
            {
                m_EffectDistance = new Vector2(Math.Max(-600f, Math.Min(600f, value.x)), Math.Max(-600f, Math.Min(600f, value.y)));
                Dirty();
            }
        }

        public bool useGraphicAlpha { get { return m_UseGraphicAlpha; } set { m_UseGraphicAlpha = value; Dirty(); } }

        void Dirty()
        {
            Graphic g = graphic;
            if (g != null) g.SetVerticesDirty();
        }

        /// <summary>
        /// For each vertex in [start, end): a copy is appended at the end of the list, and the vertex's
        /// own slot becomes the shadow, moved by (x, y) and coloured with color (its alpha scaled by the
        /// vertex's alpha when useGraphicAlpha). The shadows thus come before the vertices they shade.
        /// </summary>
        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                UIVertex original = verts[i];
                verts.Add(original);
                UIVertex shade = original;
                shade.position = new Vector3(original.position.x + x, original.position.y + y, original.position.z);
                Color32 c = color;
                if (m_UseGraphicAlpha) c.a = (byte)(c.a * original.color.a / 255);
                shade.color = c;
                verts[i] = shade;
            }
        }

        public override void ModifyVertices(List<UIVertex> verts)
        {
            if (!IsActive()) return;
            ApplyShadow(verts, effectColor, 0, verts.Count, effectDistance.x, effectDistance.y);
        }
    }

    /// <summary>Four shadows at the diagonal offsets; each pass shades the vertices the one before moved to the end.</summary>
    public class Outline : Shadow
    {
        public override void ModifyVertices(List<UIVertex> verts)
        {
            if (!IsActive()) return;
            float x = effectDistance.x, y = effectDistance.y;
            float[,] offsets = { { x, y }, { x, -y }, { -x, y }, { -x, -y } };
            int start = 0;
            for (int k = 0; k < 4; k++)
            {
                int end = verts.Count;
                ApplyShadow(verts, effectColor, start, end, offsets[k, 0], offsets[k, 1]);
                start = end;
            }
        }
    }
}
