// Stand-in for Unity's Renderer, MeshRenderer and SpriteRenderer: the materials and colour set on them, as plain data; they draw nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = new Material[0];

        /// <summary>This renderer's materials; the art is missing, so a renderer without one gets a blank material.</summary>
        public Material[] materials
        {
            get
            {
                if (m_Materials == null || m_Materials.Length == 0)
                    m_Materials = new[] { new Material(Shader.Find("Standard")) { name = "Default-Material" } };
                return (Material[])m_Materials.Clone();
            }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }
}
