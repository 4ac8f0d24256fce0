/*
 * What HandlerMgr caches by class name (made by GameExtensions.CreateHandler).
 */
namespace SydaTia.Game
{
    public interface IBaseHandler
    {
    }
}
