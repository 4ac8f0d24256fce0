// Stand-in for Unity's Camera: an orthographic camera as plain data (size, aspect from the Screen); renders nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5f;

        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }

        /// <summary>Width over height of the screen.</summary>
        public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }
    }
}
