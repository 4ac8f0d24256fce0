// Stand-in for the Qarth framework's built-in panel ids: EngineUI (framework panels) and SDKUI (SDK test and social panels).
namespace Qarth
{
    public enum EngineUI
    {
        FloatMessagePanel = 1,
        MsgBoxPanel,
        HighlightMaskPanel,
        GuideHandPanel,
        MaskPanel,
        ColorFadeTransition,
        RatePanel,
    }

    public enum SDKUI
    {
        AdTestPanel = 1,
        NativeBannerTestPanel,
        AdDisplayer,
        FBTestPanel,
        FBLoginPanel,
        FBLogoutPanel,
        FBPlayerInfoPanel,
        FBRankPanel,
    }
}
