// Stand-in for the Unity engine: colliders, raycasts, cameras, renderers, GUI elements, assets and
// sound. Nothing is drawn or heard: each holds and returns what its callers set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Physics and rendering here reduce to axis-aligned boxes taken from each transform, where
    /// Unity uses each collider's or mesh's own shape.
    /// </summary>
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale);
                return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    public class CharacterController : Component { }

    public struct RaycastHit
    {
        /// <summary>
        /// Only the collider is filled in, while Unity's hit also reports point, normal and
        /// distance.
        /// </summary>
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest active, enabled collider whose bounds the ray meets within the distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            float best = distance;
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    var col = c as Collider;
                    float d;
                    // A ray that starts inside a box hits it at distance 0 here, while Unity's
                    // raycasts skip colliders that contain the ray's origin.
                    if (col == null || c.destroyed || !col.enabled || !col.bounds.IntersectRay(ray, out d) || d > best) continue;
                    best = d;
                    hitInfo = new RaycastHit { collider = col };
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>An orthographic camera looking along +z, x to the right and y up.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
                    if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = (position.x / Screen.width * 2 - 1) * orthographicSize * aspect;
            float y = (position.y / Screen.height * 2 - 1) * orthographicSize;
            return new Ray(transform.position + new Vector3(x, y, 0), Vector3.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3((d.x / (orthographicSize * aspect) + 1) / 2 * Screen.width, (d.y / orthographicSize + 1) / 2 * Screen.height, d.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        Material instance;

        /// <summary>The renderer's own copy of its shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (instance == null || instance != sharedMaterial) instance = sharedMaterial = new Material(sharedMaterial);
                return instance;
            }
            set { instance = sharedMaterial = value; }
        }

        /// <summary>A unit cube under the transform.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public readonly List<Vector3> positions = new List<Vector3>();

        public void SetVertexCount(int count)
        {
            while (positions.Count < count) positions.Add(Vector3.zero);
            if (positions.Count > count) positions.RemoveRange(count, positions.Count - count);
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        public Material(string name) { this.name = name; }

        public Material(Material source)
        {
            if (source == null) return;
            name = source.name; color = source.color; mainTexture = source.mainTexture;
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public int width, height;
        byte[] data;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Keeps the image's bytes; a PNG's header gives the new size.</summary>
        public bool LoadImage(byte[] bytes)
        {
            // Only PNG data gives a size and true here. JPG data, which Unity's LoadImage also
            // decodes, returns false and keeps the old width and height.
            data = bytes;
            if (bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') return false;
            width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
            height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
            return true;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class TextMesh : Component { public string text = ""; }

    public class GUIText : Behaviour { public string text = ""; }

    /// <summary>Sits at transform.position in screen fractions, localScale fractions wide and high.</summary>
    public class GUITexture : Behaviour
    {
        public Texture texture;

        public Rect GetScreenRect()
        {
            Vector3 p = transform.position, s = transform.localScale;
            return new Rect((p.x - s.x / 2) * Screen.width, (p.y - s.y / 2) * Screen.height, s.x * Screen.width, s.y * Screen.height);
        }

        public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public int[] triangles = new int[0];
        public Bounds bounds;

        public void RecalculateNormals()
        {
            normals = new Vector3[vertices.Length];
            // Each triangle overwrites its corners' normals, so a shared vertex keeps the last
            // triangle's face normal, where Unity averages the normals of all triangles around it.
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
                Vector3 n = Vector3.Cross(b - a, c - a).normalized;
                normals[triangles[i]] = normals[triangles[i + 1]] = normals[triangles[i + 2]] = n;
            }
        }

        public void RecalculateBounds()
        {
            bounds = new Bounds(vertices.Length > 0 ? vertices[0] : Vector3.zero, Vector3.zero);
            foreach (Vector3 v in vertices) bounds.Encapsulate(v);
        }
    }

    public class MeshFilter : Component { public Mesh mesh; }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public static class AudioListener { public static float volume = 1; }

    /// <summary>Playing a clip prints its name, while the listener's volume is up.</summary>
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// No temporary object is created for the clip, unlike Unity's PlayClipAtPoint.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Play(clip); }
        public void PlayOneShot(AudioClip clip) { Play(clip); }

        static void Play(AudioClip clip)
        {
            if (clip != null && AudioListener.volume > 0) Engine.Print("[sound] " + clip.name);
        }
    }

    public class AnimationClip : Object { }

    public class AnimationState { public float speed = 1; }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>
        /// The clip itself is not stored; only an AnimationState under the new name is made.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(); }

        public AnimationState this[string name]
        {
            get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; }
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class Resources
    {
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// The returned operation is already complete, where Unity's unload runs asynchronously.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progress = 1 }; }
    }

    /// <summary>No Java here: a static call is printed with its class and method.</summary>
    public class AndroidJavaClass
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public void CallStatic(string methodName, params object[] args) { Engine.Print("[java] " + className + "." + methodName + "()"); }
    }

    /// <summary>
    /// The controls OnGUI lays out each frame. The host types into the text field and presses a
    /// button by its label; what was laid out last is kept for it to show.
    /// </summary>
    public static class GUILayout
    {
        static string typed, pressed;
        static List<string> drawing = new List<string>();
        public static IList<string> Shown { get; private set; } = new List<string>();

        public static void Type(string text) { typed = text; }
        public static void Press(string label) { pressed = label; }

        internal static void Begin() { drawing = new List<string>(); }

        internal static void End()
        {
            Shown = drawing;
            if (drawing.Count > 0) typed = pressed = null;
        }

        internal static void Reset() { typed = pressed = null; Shown = new List<string>(); }

        public static string TextField(string text)
        {
            if (typed != null) text = typed;
            drawing.Add("[text field: " + text + "]");
            return text;
        }

        public static bool Button(string text)
        {
            drawing.Add("[button: " + text + "]");
            return pressed == text;
        }

        public static void Space(float pixels) { }
    }
}
