/*
 * Panel ids, event ids, guest steps, manager kinds, hotel parts, states and the Spine animation
 * names the characters play (each name is used through ToString()).
 */
namespace SydaTia.Game
{
    /// <summary>
    /// The game's panel ids, registered in UIDataModule and opened through UIMgr. They start at 100 so that a panel
    /// table keyed by int never mixes them with the framework's EngineUI/SDKUI ids.
    /// </summary>
    public enum UIID
    {
        LogoPanel = 100,
        MainPanel,
        PopMsgPanel,
        MessageShowPanel,
        ScoreFloatMsgPanel,
        PopupPanel,
        GamingPanel,
        HotelStarPanel,
        ManagerPanel,
        BusinessPanel,
        RoomUpgradePanel,
        HotelMapPanel,
        HotelReportPanel,
        BoostPanel,
        InvestmentPanel,
        OfflinePanel,
        ShopPanel,
        SettingPanel,
        AchievementPanel,
        WholePicPanel,
        ProgressBarPanel,
        MyGuideTipsPanel,
        GuideMaskPanel,
        MyGuidePanel,
        CheatPanel,
    }

    /// <summary>The game's own events, sent through Qarth's EventSystem.</summary>
    public enum EventID
    {
        OnMoneyRefresh = 1,
        OnHotelRefresh,
        OnHotelStarAdd,
        OnHotelRoomUp,
        OnRoomUnlock,
        OnRoomUpgrade,
        OnRoomSwithChange,
        OnBusinessUpgrade,
        OnBusinessTimeRefresh,
        OnBoostTimeRefresh,
        OnHireRefresh,
        OnManagerRateRefresh,
        OnAchievementRefresh,
        OnGuestAdd,
        GuideDelayStart,
        GuideEventTrigger,
    }

    /// <summary>
    /// A guest's step. Check_in..Dj equal the index of the front venue (Befo) that serves it: PersonInfo casts the
    /// shop index to PersonType.
    /// </summary>
    public enum PersonType
    {
        Check_in = 0,
        Show = 1,
        Eat = 2,
        Tread = 3,
        Water = 4,
        Boxing = 5,
        Dj = 6,
        Bar,
        Sleep,
        Check_out,
    }

    /// <summary>The manager kinds, in the order of the manager list rows, the Manager table and "Manager1..5".</summary>
    public enum ManagerType
    {
        RoomManager,
        OfflineManager,
        HotelManager,
        BusinessManager,
        ServeManager,
    }

    /// <summary>The three parts of a hotel: front venues, middle elevator, back rooms.</summary>
    public enum HotelTypeInfo
    {
        Befo,
        Midd,
        Behi,
    }

    /// <summary>Kinds of objects FirHotelModel collects for a hotel.</summary>
    public enum HotelType
    {
        HotelTexture,
        HotelSprite,
        HotelAudioClip,
        HotelPerson,
        HotelGameObject,
    }

    /// <summary>Whether a guest's figure is in the world.</summary>
    public enum Person
    {
        None,
        Have,
    }

    /// <summary>Whether a guest's current activity has begun or ended.</summary>
    public enum PersonCur
    {
        Begin,
        End,
    }

    /// <summary>Whether a cleaner's figure is in the world.</summary>
    public enum PersonClear
    {
        None,
        Have,
    }

    /// <summary>Guest animation names.</summary>
    public enum SpineType
    {
        Check_in,
        Check_in_idle,
        Boxing,
        walk_phone,
        walk_1,
        walk_2,
        walk_3,
        treadmill,
        swimming_idle,
        swimming,
        surf,
        sleep,
        skate,
        sing,
        shower_1,
        shower_2,
        massage,
        massage_sit,
        idle_vr,
        idle_skate,
        idle_phone,
        idle_archer,
        archer,
        idle_3,
        idle_2,
        idle_1,
        fe,
        eat,
        dumbbell,
        dance,
        P_3_Harley_Quinn,
        P_5_Spider_man,
        P_6_Joker,
        P_7_Doctor,
        P_8_Mj,
        P_9_Witch,
        P_10_Arab,
        P_11_Forgman,
        P_13_Jpgirl,
        P_17_karate,
        P_19_basketball,
        P_20_Mario,
    }

    /// <summary>Cleaner animation names; clean_1 and clean_2 are picked by a random 0/1 cast.</summary>
    public enum SpineClean
    {
        clean_1 = 0,
        clean_2 = 1,
        walk_clean_1,
        walk_clean_2,
        walk_1,
        walk_2,
    }

    /// <summary>A front venue's state; a room cell is Lock until it opens, then Open.</summary>
    public enum BusinessState
    {
        Lock,
        Open,
        Close,
    }

    /// <summary>Whether a hotel (city) is unlocked.</summary>
    public enum HotelState
    {
        Lock,
        UnLock,
    }

    /// <summary>Where a popup message places its text, image and button.</summary>
    public enum BerthType
    {
        Center,
        Top,
        Bottom,
    }

    /// <summary>The room upgrade step: one level, ten levels, or as many as the money buys.</summary>
    public enum SwitchType
    {
        X1,
        X10,
        MAX,
    }

    /// <summary>The look of a room upgrade row.</summary>
    public enum UpgradeItemState
    {
        None,
        Unlock,
        Lock,
        StarLock,
        Max,
        MoneyEnough,
        MoneyShort,
    }

    /// <summary>Which privacy notice PrivacyPanel shows.</summary>
    public enum PrivacyType
    {
        Garveren,
        WebEye,
    }

    /// <summary>A room's background kind, kept as an int in RoomBaseData.RoomType.</summary>
    public enum RoomBackGround
    {
        Normal,
    }

    // Animation names of the scene characters (each value is the Spine animation it plays).
    public enum ProgressBarType { idle }
    public enum CookPersonType { idle, walk }
    public enum DjPersonType { idle, walk }
    public enum JlPersonType { idle, walk }
    public enum JsPersonType { idle, walk }
    public enum LaladuiPersonType { idle, walk, comeon }
    public enum LifeGuardPersonType { idle }
    public enum MassagePersonType { idle, walk }
    public enum VrPersonType { idle, walk }
    public enum SkatePersonType { idle, walk }
    public enum SurfPersonType { idle, walk }
    public enum GrPersonType { idle, happy }
    public enum FloorGradeType { build_left, build_right }
}
