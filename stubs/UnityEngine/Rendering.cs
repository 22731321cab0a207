// Stand-in for Unity's rendering (no rendering): cameras (orthographic maths), renderers, materials, textures, sprites.
using System.Linq;

namespace UnityEngine;

public class Camera : Behaviour
{
    public bool orthographic;
    public float orthographicSize = 5, fieldOfView = 60;
    public static Camera main
    {
        get
        {
            var cams = Engine.comps.OfType<Camera>().Where(c => !c.destroyed && c._enabled && c.go.Live).ToList();
            return cams.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cams.FirstOrDefault();
        }
    }
    // Orthographic along the camera's forward, whatever `orthographic` says.
    float K => Screen.height / 2f / orthographicSize;
    public Vector3 WorldToScreenPoint(Vector3 p)
    {
        var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
        return new Vector3(Screen.width / 2f + l.x * K, Screen.height / 2f + l.y * K, l.z);
    }
    public Vector3 ScreenToWorldPoint(Vector3 s) => transform.position + transform.rotation * new Vector3((s.x - Screen.width / 2f) / K, (s.y - Screen.height / 2f) / K, s.z);
    public Ray ScreenPointToRay(Vector3 s) => new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.forward);
}

public class Renderer : Component
{
    public bool enabled { get => _enabled; set => _enabled = value; }
    public Material sharedMaterial;
    public Material material { get => sharedMaterial; set => sharedMaterial = value; }
}
public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
public class MeshRenderer : Renderer { }
public class TrailRenderer : Renderer { public float time = 5; }
public class LineRenderer : Renderer { }
public class ParticleSystem : Component
{
    bool playing;
    public bool isPlaying => playing;
    public void Play() => playing = true;
    public void Stop() => playing = false;
}
public class Light : Behaviour { }

public class Material : Object
{
    public Texture mainTexture;
    public Color color = Color.white;
    public Material() { }
}
public class Texture : Object
{
    public int width { get; protected set; }
    public int height { get; protected set; }
}
public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }
public class Sprite : Object
{
    public Texture2D texture { get; private set; }
    public Rect rect { get; private set; }
    public Sprite() { }
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
}
public class Shader : Object { }
