// Stand-in for Unity UI: graphics keep their colour, sprite and text; the person's screen
// (Engine.Render) prints Texts, InputFields and Sliders. Layout and drawing do not happen here.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Imitates Unity UI components as plain holders of their serialized values. The Slider clamps
    /// its value to its range. UnityEvent calls its listeners in the order they were added, over a
    /// copy of the list.
    /// </summary>
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public bool resizeTextForBestFit;
        public int resizeTextMaxSize = 40;
        public TextGenerator cachedTextGenerator { get; } = new TextGenerator();
    }

    public class Selectable : UIBehaviour
    {
        public Graphic targetGraphic;
    }

    public class InputField : Selectable
    {
        public string text = "";
        /// <summary>Called with the text when an edit ends (the host's "type" command).</summary>
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
    }

    public class Slider : Selectable
    {
        [SerializeField] private float _value;
        public float minValue;
        public float maxValue = 1f;

        public float value { get { return _value; } set { _value = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public class Scrollbar : Selectable
    {
        public float value;
        public float size;
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public Scrollbar verticalScrollbar;
    }

    public class ToggleGroup : UIBehaviour
    {
    }

    public class ContentSizeFitter : UIBehaviour
    {
    }

    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public abstract class BaseVertexEffect : UIBehaviour
    {
        public abstract void ModifyVertices(List<UIVertex> verts);
    }

    public class Shadow : BaseVertexEffect
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance = new Vector2(1, -1);

        /// <summary>
        /// The body is empty, so no shadow vertices are added, while Unity's Shadow adds an offset,
        /// coloured copy of the mesh.
        /// </summary>
        public override void ModifyVertices(List<UIVertex> verts)
        {
        }

        protected void ApplyShadow(List<UIVertex> verts, Color color, int start, int end, float x, float y)
        {
            // Copies the vertices unchanged, ignoring color, x and y, which Unity's ApplyShadow
            // uses to tint and offset them.
            for (int i = start; i < end; i++) verts.Add(verts[i]);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
        private bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public abstract class AbstractEventData
    {
    }

    public class BaseEventData : AbstractEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _calls.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in _calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The game names this namespace but calls nothing in it; scenes load through Application.LoadLevel.</summary>
    public static class SceneManager
    {
    }
}
