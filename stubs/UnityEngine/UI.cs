// Stand-in for Unity's UI (no rendering): UI components hold their values; Button.onClick is a UnityEvent.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic { public string text = ""; public int fontSize = 14; }
    public class Image : MaskableGraphic { public Sprite sprite; public float fillAmount = 1; }
    public class RawImage : MaskableGraphic { public Texture texture; }
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new();
    }
    public class Slider : Selectable { public float value; }
    public class Toggle : Selectable { public bool isOn; }
    public class Canvas : Behaviour { }
    public class CanvasGroup : Behaviour { public float alpha = 1; public bool interactable = true; }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }
}

// The game only imports UnityEngine.AI; a namespace from another assembly is seen only if it holds a type.
namespace UnityEngine.AI { internal static class Placeholder { } }
