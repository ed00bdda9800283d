// Stand-in for the Unity engine, not the engine (see README.md): events, pointer interfaces and the
// UI components that the game's scripts call, text included.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase { }

    [Serializable]
    public abstract class Listeners<TAction> : UnityEventBase
    {
        protected readonly List<TAction> calls = new List<TAction>();
        public void AddListener(TAction call) => calls.Add(call);
    }

    [Serializable]
    public class UnityEvent : Listeners<UnityAction>
    {
        public void Invoke() => calls.ToList().ForEach(call => call());
    }

    [Serializable]
    public class UnityEvent<T0> : Listeners<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) => calls.ToList().ForEach(call => call(arg0));
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    /// <summary>Clicked by the player's click command when interactable.</summary>
    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public bool interactable = true;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Slider : Component
    {
        public float value;
    }

    public class ScrollRect : Component
    {
        public float scrollSensitivity = 1;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}

namespace DG.Tweening
{
    /// <summary>Only so that the scripts' using lines compile; nothing of it is called.</summary>
    public static class DOTween { }
}
