// Stand-in for the Unity engine: UnityEngine.Events and UnityEngine.UI. No renderer; a click or a
// slide from the host acts as the event system does, only on an active, interactable control.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> itsCalls = new List<UnityAction>();

        public void AddListener(UnityAction call) => itsCalls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction theCall in itsCalls.ToArray()) theCall();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> itsCalls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => itsCalls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> theCall in itsCalls.ToArray()) theCall(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;

        /// <summary>
        /// Unlike Unity, no parent CanvasGroup can block interaction here.
        /// </summary>
        public bool IsInteractable() => interactable && enabled && gameObject.activeInHierarchy;

        /// <summary>
        /// The host's click, acting only where IsInteractable.
        /// </summary>
        public virtual void Click() { }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
        public SpriteState spriteState;

        public override void Click()
        {
            if (IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        private bool isOnValue;

        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => isOnValue;
            set
            {
                if (value == isOnValue) return;
                isOnValue = value;
                onValueChanged.Invoke(value);
            }
        }

        public void SetIsOnWithoutNotify(bool value) => isOnValue = value;

        public override void Click()
        {
            if (IsInteractable()) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        private float itsValue;

        public float minValue;
        public float maxValue = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => itsValue;
            set
            {
                float theValue = Mathf.Clamp(value, minValue, maxValue);
                if (theValue == itsValue) return;
                itsValue = theValue;
                onValueChanged.Invoke(theValue);
            }
        }

        public void SetValueWithoutNotify(float input) => itsValue = Mathf.Clamp(input, minValue, maxValue);
    }
}
