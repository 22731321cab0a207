// Stand-in for Unity's rendering (no rendering): cameras (orthographic maths), renderers, materials, textures, sprites.

namespace UnityEngine;

public class Camera : Behaviour
{
    public float orthographicSize = 5;
    // Orthographic along the camera's forward.
    float PixelsPerUnit => Screen.height / 2f / orthographicSize;
    /// <summary>
    /// Uses the full Screen size and an orthographic projection only, whereas Unity uses the
    /// camera's pixel rectangle and can project in perspective.
    /// </summary>
    public Vector3 WorldToScreenPoint(Vector3 p)
    {
        var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
        return new Vector3(Screen.width / 2f + l.x * PixelsPerUnit, Screen.height / 2f + l.y * PixelsPerUnit, l.z);
    }
    public Vector3 ScreenToWorldPoint(Vector3 s) => transform.position + transform.rotation * new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit, (s.y - Screen.height / 2f) / PixelsPerUnit, s.z);
    public Ray ScreenPointToRay(Vector3 s) => new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.forward);
}

public class Renderer : Component { }
public class SpriteRenderer : Renderer { public Sprite sprite; }
public class TrailRenderer : Renderer { public float time = 5; }

public class Material : Object
{
    public Texture mainTexture;
}
public class Texture : Object { }
public class Texture2D : Texture { public Texture2D(int width, int height) { } }
public class Sprite : Object { }
