// Stand-in for the game's missing IBaseHandler: what HandlerMgr caches by class name (made by GameExtensions.CreateHandler).
namespace SydaTia.Game
{
    public interface IBaseHandler
    {
    }
}
