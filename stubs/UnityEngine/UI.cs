// Stand-in for Unity's UI (no rendering): UI components hold their values.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic { public string text = ""; }
    public class Image : MaskableGraphic { public Sprite sprite; }
    public class RawImage : MaskableGraphic { public Texture texture; }
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

// The game only imports UnityEngine.AI; a namespace from another assembly is seen only if it holds a type.
namespace UnityEngine.AI { internal static class Placeholder { } }
