// Stand-in for Unity's Mesh and MeshFilter: vertex, uv and triangle arrays kept as plain data; nothing is drawn.
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        [SerializeField] Vector3[] m_Vertices = new Vector3[0];
        [SerializeField] Vector2[] m_Uv = new Vector2[0];
        [SerializeField] int[] m_Triangles = new int[0];

        // Like Unity, the arrays are copied in and out: changing a returned array changes nothing until it is set again.
        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])m_Uv.Clone(); } set { m_Uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }

        public int[] triangles
        {
            get { return (int[])m_Triangles.Clone(); }
            set
            {
                var t = value ?? new int[0];
                if (t.Length % 3 != 0)
                {
                    Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
                    return;
                }
                foreach (int i in t)
                    if (i < 0 || i >= m_Vertices.Length)
                    {
                        Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices. IndexCount: " + t.Length + ", VertexCount: " + m_Vertices.Length);
                        return;
                    }
                m_Triangles = (int[])t.Clone();
            }
        }

        /// <summary>Normals only light what is drawn, and nothing is drawn here: none are kept.</summary>
        public void RecalculateNormals() { }
    }

    public sealed class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;

        public Mesh mesh { get { return m_Mesh; } set { m_Mesh = value; } }
    }
}
