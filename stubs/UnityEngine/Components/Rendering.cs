// Stand-in of Unity's engine: rendering components (Camera, Renderer, SpriteRenderer, GUITexture,
// ParticleSystem). Nothing is drawn; they keep what is set on them.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        /// <summary>The first enabled camera of an active object tagged "MainCamera" (the host tags it).</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in Scene.FindObjects(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.m_Enabled && c.gameObject.tag == "MainCamera")
                        return c;
                }
                return null;
            }
        }

        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public float orthographicSize { get; set; } = 1f;

        /// <summary>Orthographic projection onto the screen: orthographicSize world units are half the screen height.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = position - transform.position;
            float pixelsPerUnit = Screen.height * rect.height / (2f * orthographicSize);
            float cx = Screen.width * (rect.x + rect.width / 2f);
            float cy = Screen.height * (rect.y + rect.height / 2f);
            return new Vector3(cx + p.x * pixelsPerUnit, cy + p.y * pixelsPerUnit, p.z);
        }
    }

    public class Renderer : Component
    {
        private Material m_Material;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        public Material material
        {
            get { return m_Material ?? (m_Material = new Material((Shader)null)); }
            set { m_Material = value; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class GUITexture : Behaviour
    {
        public Texture texture { get; set; }
    }

    public sealed class ParticleSystem : Component
    {
        // Nothing is emitted, so a system is never alive.
        public bool IsAlive()
        {
            return false;
        }
    }
}
