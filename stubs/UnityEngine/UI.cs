// Stand-in for the Unity engine: UnityEngine.UI (graphics, selectables, mesh effects and vertex data).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the visible UI elements: colour, raycast flag and dirty-vertices callbacks.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private List<UnityAction> dirtyVertices = new List<UnityAction>();
        private Color colorValue = Color.white;

        internal override void ResetState()
        {
            base.ResetState();
            dirtyVertices = new List<UnityAction>();
        }

        public Color color
        {
            get { return colorValue; }
            set
            {
                if (colorValue != value)
                {
                    colorValue = value;
                    SetVerticesDirty();
                }
            }
        }

        public bool raycastTarget { get; set; } = true;

        internal RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>
        /// action runs whenever the vertices become dirty (a changed text or colour, or enabling).
        /// </summary>
        public void RegisterDirtyVerticesCallback(UnityAction action)
        {
            dirtyVertices.Add(action);
        }

        /// <summary>
        /// Runs the dirty-vertices callbacks while active.
        /// </summary>
        internal void SetVerticesDirty()
        {
            if (IsActive())
            {
                dirtyVertices.ToList().ForEach(a => a());
            }
        }

        protected virtual void OnEnable()
        {
            SetVerticesDirty();
        }
    }

    /// <summary>
    /// A Graphic that masks can clip.
    /// </summary>
    public abstract class MaskableGraphic : Graphic
    {
    }

    /// <summary>
    /// A text label.
    /// </summary>
    public class Text : MaskableGraphic
    {
        private string textValue = string.Empty;

        /// <summary>
        /// The text (never null); a change dirties the vertices.
        /// </summary>
        public virtual string text
        {
            get { return textValue; }
            set
            {
                string v = value ?? string.Empty;
                if (v != textValue)
                {
                    textValue = v;
                    SetVerticesDirty();
                }
            }
        }
    }

    /// <summary>
    /// Shows a sprite.
    /// </summary>
    public class Image : MaskableGraphic
    {
        private Sprite overrideValue;

        public Sprite sprite { get; set; }

        /// <summary>
        /// Shown instead of sprite when set; reading it gives the sprite shown.
        /// </summary>
        public Sprite overrideSprite
        {
            get { return overrideValue != null ? overrideValue : sprite; }
            set { overrideValue = value; }
        }

        /// <summary>
        /// Alpha below which clicks pass through.
        /// </summary>
        public float alphaHitTestMinimumThreshold { get; set; }
    }

    /// <summary>
    /// Shows a texture.
    /// </summary>
    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }

        /// <summary>
        /// Sizes the rectangle to the texture's pixels.
        /// </summary>
        public void SetNativeSize()
        {
            if (texture != null)
            {
                rectTransform.anchorMax = rectTransform.anchorMin;
                rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
            }
        }
    }

    /// <summary>
    /// Base of the controls the user operates.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public bool interactable { get; set; } = true;

        internal bool IsInteractable()
        {
            return interactable;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }
    }

    /// <summary>
    /// A push button: a click runs onClick while active, enabled and interactable.
    /// </summary>
    public class Button : Selectable, IPointerClickHandler
    {
        /// <summary>
        /// The event a click raises.
        /// </summary>
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    /// <summary>
    /// An on/off switch: a click flips isOn; a change raises onValueChanged.
    /// </summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        /// <summary>
        /// The event a change raises, with the new state.
        /// </summary>
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool isOnValue;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get { return isOnValue; }
            set
            {
                if (isOnValue != value)
                {
                    isOnValue = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }

    /// <summary>
    /// A slider with a value from 0 to 1; a change raises onValueChanged.
    /// </summary>
    public class Slider : Selectable
    {
        /// <summary>
        /// The event a change raises, with the new value.
        /// </summary>
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float valueValue;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public virtual float value
        {
            get { return valueValue; }
            set
            {
                float v = Mathf.Clamp(value, 0f, 1f);
                if (v != valueValue)
                {
                    valueValue = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }

    /// <summary>
    /// A scrollbar: handle position and size, each 0 to 1.
    /// </summary>
    public class Scrollbar : Selectable
    {
        private float valueValue;
        private float sizeValue = 0.2f;

        public float value
        {
            get { return valueValue; }
            set { valueValue = Mathf.Clamp(value, 0f, 1f); }
        }

        public float size
        {
            get { return sizeValue; }
            set { sizeValue = Mathf.Clamp(value, 0f, 1f); }
        }
    }

    /// <summary>
    /// A text field the user types into.
    /// </summary>
    public class InputField : Selectable
    {
        private string textValue = string.Empty;

        public string text
        {
            get { return textValue; }
            set { textValue = value ?? string.Empty; }
        }
    }

    /// <summary>
    /// Base of the components that change a Graphic's mesh.
    /// </summary>
    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    /// <summary>
    /// One vertex of a UI mesh.
    /// </summary>
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
    }

    /// <summary>
    /// A UI mesh being built: vertices and triangle indices.
    /// </summary>
    public class VertexHelper
    {
        private readonly List<UIVertex> vertices = new List<UIVertex>();
        private readonly List<int> indices = new List<int>();

        public int currentVertCount
        {
            get { return vertices.Count; }
        }

        public int currentIndexCount
        {
            get { return indices.Count; }
        }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            AddVert(new UIVertex { position = position, color = color, uv0 = uv0 });
        }

        public void AddVert(UIVertex v)
        {
            vertices.Add(v);
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            indices.Add(idx0);
            indices.Add(idx1);
            indices.Add(idx2);
        }

        /// <summary>
        /// Adds four corners and the triangles 0-1-2 and 2-3-0.
        /// </summary>
        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = vertices.Count;
            for (int i = 0; i < 4; i++)
            {
                AddVert(verts[i]);
            }
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }

        /// <summary>
        /// Fills stream with one vertex per index (six per quad).
        /// </summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(indices.Select(i => vertices[i]));
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            vertices[i] = vertex;
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex = vertices[i];
        }
    }
}
