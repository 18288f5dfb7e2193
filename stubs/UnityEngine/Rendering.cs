// Part of a plain stand-in for the Unity engine (camera, materials, renderers, textures, effects), so the game's scripts run under .NET.
// These keep the values the game gives them and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1
    }

    /// <summary>
    /// A perspective camera (60° vertical field of view, portrait 9:16) at its transform; only its
    /// point mappings do any work.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// The field of view and aspect are fixed here. In Unity, fieldOfView is a camera setting,
        /// and the aspect follows the screen or render target.
        /// </summary>
        private const float FieldOfView = 60f;
        private const float Aspect = 9f / 16f;

        public float farClipPlane { get; set; } = 1000f;

        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

        private static float HalfHeight
        {
            get { return (float)Math.Tan(FieldOfView * Math.PI / 360.0); }
        }

        /// <summary>(0,0) bottom left to (1,1) top right; z is the distance in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 rel = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float z = Math.Abs(rel.z) < 1e-6f ? 1e-6f : rel.z;
            float h = HalfHeight;
            return new Vector3(0.5f + rel.x / (2f * z * h * Aspect), 0.5f + rel.y / (2f * z * h), rel.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight;
            float z = position.z;
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * z * h * Aspect, (position.y - 0.5f) * 2f * z * h, z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        internal static readonly Dictionary<int, float> globalFloats = new Dictionary<int, float>();

        public static int PropertyToID(string name)
        {
            int id;
            if (!_ids.TryGetValue(name, out id))
            {
                id = _ids.Count + 1;
                _ids[name] = id;
            }
            return id;
        }

        public static void SetGlobalFloat(int nameID, float value)
        {
            globalFloats[nameID] = value;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        internal readonly Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        /// <summary>A copy of the material's shader and values.</summary>
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var kv in source._colors)
            {
                _colors[kv.Key] = kv.Value;
            }
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
        }

        /// <summary>The "_Color" property.</summary>
        public Color color
        {
            get
            {
                Color c;
                return _colors.TryGetValue("_Color", out c) ? c : Color.white;
            }
            set { _colors["_Color"] = value; }
        }

        public Texture mainTexture { get; set; }

        public Vector2 mainTextureOffset { get; set; }

        public void SetColor(string name, Color value)
        {
            _colors[name] = value;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        internal readonly int width;
        internal readonly int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        private Material _material;

        public bool enabled { get; set; } = true;

        /// <summary>The renderer's own material (a blank one when the scene gave none).</summary>
        public Material material
        {
            get
            {
                if (_material == null)
                {
                    // With nothing set, a blank material with no shader is made. Unity instead
                    // clones the renderer's shared material on first access.
                    _material = new Material((Shader)null);
                }
                return _material;
            }
            set { _material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
    }

    public class TextMesh : Component
    {
    }

    public class ParticleSystem : Component
    {
        internal bool isPlaying;

        public Color startColor { get; set; } = Color.white;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);

        public static float fogDensity { get; set; } = 0.01f;

        public static Material skybox { get; set; }

        internal static void Reset()
        {
            fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            fogDensity = 0.01f;
            skybox = null;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts { get; set; } = true;
    }

    public static class RectTransformUtility
    {
        /// <summary>The screen point taken plainly as a world point on the rectangle's plane.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            // This copies the screen x and y and always returns true. Unity casts a ray through
            // the camera onto the rectangle's plane, and returns false when the ray misses it.
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect == null ? 0f : rect.position.z);
            return true;
        }
    }
}
