/*
 * The hotel's star level, cast to and from the int star count. In the global namespace so that
 * both SydaTia.Game (FirHotelModel, FirHotelView, ...) and the global-namespace views
 * (HotelBeforeView, HotelBackImgView) reach the same type.
 */
public enum Hotel
{
    Level0,
    Level1,
    Level2,
    Level3,
    Level4,
    Level5,
}
