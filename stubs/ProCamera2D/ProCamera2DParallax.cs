// Stand-in for ProCamera2D's parallax extension (ProCamera2DParallax): the game only fetches it; there are no layers to scroll.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DParallax : MonoBehaviour
    {
    }
}
