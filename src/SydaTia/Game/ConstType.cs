/*
 * The class whose static fields TDConstTable.InitArrays fills from the const table. No game code
 * reads a constant from it, so it declares none.
 */
namespace SydaTia.Game
{
    public static class ConstType
    {
    }
}
