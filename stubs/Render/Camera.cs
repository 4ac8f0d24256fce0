// Stand-in for Unity's Camera: an orthographic camera as plain data (size, aspect from the Screen) with screen/world conversion; renders nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] bool m_Orthographic = true;

        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }

        /// <summary>Width over height of the screen.</summary>
        public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

        /// <summary>The active camera tagged MainCamera, else the first active camera, else null.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var c in FindObjectsOfType<Camera>())
                {
                    if (!c.isActiveAndEnabled) continue;
                    if (c.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        // world units per screen pixel: the view is 2 * orthographicSize high (rotation is not taken into account)
        float UnitsPerPixel { get { return Screen.height > 0 ? 2f * m_OrthographicSize / Screen.height : 0f; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float k = UnitsPerPixel;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * k, c.y + (position.y - Screen.height / 2f) * k, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float k = UnitsPerPixel;
            if (k <= 0f) return new Vector3(Screen.width / 2f, Screen.height / 2f, position.z - c.z);
            return new Vector3(Screen.width / 2f + (position.x - c.x) / k, Screen.height / 2f + (position.y - c.y) / k, position.z - c.z);
        }
    }
}
