/*
 * The sprite handler GameplayMgr creates and hands out as GameSprHandler. Nothing calls a member
 * of it.
 */
namespace SydaTia.Game
{
    public class SpritesHandler : IBaseHandler
    {
    }
}
