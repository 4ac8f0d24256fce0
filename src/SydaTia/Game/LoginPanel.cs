/*
 * Game-side login panel that takes all its behavior from BaseLoginPanel.
 */
using Qarth;

namespace SydaTia.Game
{
    public class LoginPanel : BaseLoginPanel
    {

    }
}
