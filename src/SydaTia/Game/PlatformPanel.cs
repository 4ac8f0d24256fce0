/*
 * Game-side platform panel that takes all its behavior from BasePlatformPanel.
 */
using Qarth;

namespace SydaTia.Game
{
    public class PlatformPanel : BasePlatformPanel
    {
    }
}
