// Stand-in for Unity's UI, events and event system (not Unity), only as far as the game's scripts call them.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 theArgument);


    public class UnityEvent
    {
        UnityAction itsCalls;

        public void AddListener(UnityAction theCall) => itsCalls += theCall;
        public void Invoke() => itsCalls?.Invoke();
    }


    public class UnityEvent<T0>
    {
        UnityAction<T0> itsCalls;

        public void AddListener(UnityAction<T0> theCall) => itsCalls += theCall;
        public void Invoke(T0 theArgument) => itsCalls?.Invoke(theArgument);
    }
}


namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }
}


namespace UnityEngine.UI
{
    using UnityEngine.Events;


    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }


    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }


    public class Text : Graphic
    {
        public string text { get; set; }
    }


    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }


    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        public SpriteState spriteState { get; set; }

        internal virtual void Press() { }
    }


    public class Button : Selectable
    {
        public UnityEvent onClick { get; } = new UnityEvent();

        /// <summary>
        /// Invokes onClick even when interactable is false, unlike Unity, whose button ignores a
        /// press when it is not interactable.
        /// </summary>
        internal override void Press() => onClick.Invoke();
    }


    public class Toggle : Selectable
    {
        bool itsIsOn;

        public Graphic graphic;
        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        /// <summary>
        /// Changing the value never fades or hides graphic in this stub, unlike Unity, which shows
        /// it only while the toggle is on.
        /// </summary>
        public bool isOn
        {
            get => itsIsOn;
            set
            {
                if (itsIsOn != value)
                {
                    itsIsOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public void SetIsOnWithoutNotify(bool theValue) => itsIsOn = theValue;

        internal override void Press() => isOn = !isOn;
    }


    public class Slider : Selectable
    {
        float itsValue;

        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        public float value
        {
            get => itsValue;
            set
            {
                float aValue = Math.Clamp(value, minValue, maxValue);

                if (itsValue != aValue)
                {
                    itsValue = aValue;
                    onValueChanged.Invoke(aValue);
                }
            }
        }

        public void SetValueWithoutNotify(float theValue) => itsValue = Math.Clamp(theValue, minValue, maxValue);
    }
}
