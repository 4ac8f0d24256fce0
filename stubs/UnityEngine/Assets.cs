// Stand-in for Unity's asset types: missing art is a blank placeholder that only carries its name.
using System.Text;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D() { }
    }

    public class RenderTexture : Texture { }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
        }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }

    public class Material : Object
    {
        public Material() { }
        /// <summary>
        /// Ignores its shader, leaving shader null, unlike Unity, which uses it.
        /// </summary>
        public Material(Shader shader) { }
        public Shader shader { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
    }

    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Always one second here, unlike Unity's real clip length.
        /// </summary>
        public float length { get { return 1f; } }
    }

    public class TextAsset : Object
    {
        internal byte[] m_Bytes = new byte[0];
        public TextAsset() { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text); }
        public byte[] bytes { get { return m_Bytes; } }
    }
}
