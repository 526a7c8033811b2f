// Stand-in for the Unity engine's UI, event and input modules (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): the components keep their state; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; public Color color = Color.white; }
    public class Toggle : Behaviour { public bool isOn = true; }
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
        public void SetNativeSize() { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    /// <summary>The event system calls OnPointerClick on the clicked object's components.</summary>
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}
