// Stand-in for Unity's UI: text, images, buttons, toggles and sliders, without drawing.
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public sealed class Text : Graphic
    {
        public string text = "";
    }

    public sealed class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Selectable : MonoBehaviour { }

    /// <summary>onClick runs only for an enabled Button on an active object.</summary>
    public sealed class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled) onClick.Invoke();
        }
    }

    /// <summary>onValueChanged fires on a change only; turning one on in a group turns the others off.</summary>
    public sealed class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        private bool on;

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (value && group != null)
                    foreach (Toggle other in Runtime.SceneObjects(false).SelectMany(o => o.components.OfType<Toggle>()).Where(t => t != this && t.group == group).ToList())
                        other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || group != null && on) return;
            isOn = !isOn;
        }
    }

    public sealed class ToggleGroup : MonoBehaviour { }

    public sealed class Slider : Selectable
    {
        public float maxValue = 1;
        /// <summary>
        /// A plain field in this stub: setting it is not clamped to maxValue and fires no event,
        /// unlike Unity's Slider, which clamps to its range and calls onValueChanged.
        /// </summary>
        public float value;
    }
}
