// Stand-in for the Unity engine's UI, event and UnityEvent types: state only, nothing is drawn.
// Pointer events reach a script when the host calls its handler.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public Sprite sprite;
        public float fillAmount = 1;
        public FillMethod fillMethod;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public TextAnchor alignment;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Outline : MonoBehaviour
    {
        public Color effectColor;
    }

    public class Selectable : MonoBehaviour
    {
        /// <summary>
        /// Turning interactable off changes nothing here, while Unity's Selectable then stops
        /// taking input and shows its disabled look.
        /// </summary>
        public bool interactable = true;
    }

    /// <summary>
    /// Unity's Button has an onClick event; this one has none.
    /// </summary>
    public class Button : Selectable
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}
