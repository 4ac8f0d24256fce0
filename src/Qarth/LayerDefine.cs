/*
 * Holds layer indices as constants; each must equal the index set in the project's layers, within
 * Unity's range of 0 to 31.
 */
namespace Qarth
{
    /// <summary>
    /// 层的定义
    /// 遍历层使用建议： LayerDefine.LAYER_UI
    /// 
    ///  int layer = LayerMask.NameToLayer("UI"); 减少运算，多一次查表操作
    /// </summary>

    public class LayerDefine
    {
        public const int LAYER_UI = 5;
        public const int LAYER_FLOOR = 8;
        public const int LAYER_AVATAR_SHOW = 9;
        public const int LAYER_HIDE_UI = 10;
        public const int LAYER_NPC = 11;
        public const int LAYER_PLAYER = 12;
        public const int LAYER_AR = 20;
    }
}
