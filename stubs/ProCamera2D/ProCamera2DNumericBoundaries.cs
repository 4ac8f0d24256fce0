// Stand-in for ProCamera2D's numeric boundaries extension (ProCamera2DNumericBoundaries): keeps the limits that ProCamera2D holds the camera view inside.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
        public float TopBoundary;
        public float BottomBoundary;
        public float LeftBoundary;
        public float RightBoundary;
    }
}
