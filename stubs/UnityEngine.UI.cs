// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems): only the
// members that the game calls. Touches are delivered by the host to the pointer handlers.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        /// <summary>
        /// Does nothing in this stub; Unity resizes the RectTransform to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Slider : MonoBehaviour
    {
        private float mValue;
        public RectTransform fillRect;

        public float value
        {
            get { return mValue; }
            // Clamped to a fixed 0 to 1 here; Unity clamps to minValue and maxValue.
            set { mValue = value < 0 ? 0 : value > 1 ? 1 : value; }
        }
    }

    public class Toggle : MonoBehaviour, IPointerClickHandler
    {
        private bool mIsOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return mIsOn; }
            set
            {
                if (mIsOn != value)
                {
                    mIsOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public void OnPointerClick(PointerEventData eventData) => isOn = !isOn;

        internal override Component CloneComponent()
        {
            Toggle copy = (Toggle)base.CloneComponent();
            copy.onValueChanged = new UnityEvent<bool>();
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}
