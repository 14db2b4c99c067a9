/// <summary>
/// Declares the enums shared by game screens, slots, table games, popups, sound and login. Explicit
/// values matter because default(T) is whichever member is 0, and casting an int picks a member by
/// value. Several enums put None or Null at 0, but BackButtonType, ResultType and StageEnum place
/// theirs at 10, 10 and 20, so their default is a real option.
/// </summary>
public enum AfterGamePopup
{
    None = 0,
    GamePopupStart = 1,
    DynamicPopUp = 2,
    Bankrupt = 3,
    LevelUp = 4,
    RateUs = 5,
    AddWinMoney = 6,
    FreeSpin = 7,
    BonusGame = 8,
    BackToGame = 9,
}

public enum AssetLoad
{
    AssetBundle = 0,
    LocalPath = 1,
}

public enum BackButtonType
{
    GameSelectScene = 0,
    SlotMainScene = 1,
    BaccaratLobby = 2,
    BlackjackLobby = 3,
    Null = 10,
}

public enum BlackjackSocketType
{
    Sit = 0,
    Deal = 1,
}

public enum BonusGameState
{
    ContinueFromStart = 1,
    BonusGameEnd = 2,
}

/// <summary>
/// Members are declared in descending value order, so WheelOfRiches, listed last, has value 1 and
/// (BonusStageName)1 yields WheelOfRiches.
/// </summary>
public enum BonusStageName
{
    None = 0,
    ShowMeTheMoney = 3,
    RollOrDie = 2,
    WheelOfRiches = 1,
}

public enum BuildPlatform
{
    WEB = 0,
    ANDROID = 1,
    IOS = 2,
}

public enum ClockSystemType
{
    Static_Shop = 1,
    HotDeal_Button = 2,
}

public enum DinamicPopup
{
    None = 0,
    FreeSpin = 1,
    BonusGame = 2,
}

public enum FreeSpinType
{
    StartFreeSpinPopupOpen = 0,
    StartFreeSpinGame = 1,
    FreeSpining = 2,
    FreeSpinRemainCount = 3,
    FreeSpinWinTotal = 4,
    ResultFreeSpinPopupOpen = 5,
    EndFreeSpinGame = 6,
}

public enum GamePlayType
{
    Null = 0,
    Slot = 1,
    Baccarat = 2,
    Blackjack = 3,
    BonusGame = 4,
    BlackjackLobby = 5,
    BaccaratLobby = 6,
    GameSelect = 7,
    SlotMain = 8,
    LoginScene = 9,
}

public enum IMGFormat
{
    Tga = 0,
    Jpg = 1,
}

public enum ItemEffectOption
{
    None = 0,
    SetIconEffect = 1,
    ShowIconEffect = 2,
    ClearIconEffect = 3,
    ShowScatterEffect = 4,
    ShowBonusEffect = 5,
    SetNormalIcon = 6,
    SetRandomStart = 7,
    SpecialBoxEffect = 8,
    ClearSpecialBoxEffect = 9,
}

/// <summary>
/// The numbering is zero-based: ReelLine1 is 0, so (ReelLineNumber)i for an index i from 0 to 4
/// names line i + 1, and 5 is None.
/// </summary>
public enum ReelLineNumber
{
    ReelLine1 = 0,
    ReelLine2 = 1,
    ReelLine3 = 2,
    ReelLine4 = 3,
    ReelLine5 = 4,
    None = 5,
}

public enum ResultType
{
    WinMoneyEffect = 0,
    AfterWinMoneyEffect = 1,
    GrandJackpotEffect = 2,
    LineGameMoney = 3,
    WinIconEffect = 4,
    None = 10,
}

public enum SlotBGMType
{
    Play = 0,
    Stop = 1,
}

public enum SlotBoxType
{
    None = 0,
    DrawScatterBox = 1,
    HideScatterBox = 2,
    DrawBonusBox = 3,
    HideBonusBox = 4,
    DrawNormalBox = 5,
    HideNormalBox = 6,
    HideAllBox = 7,
    GetLineInfo = 8,
}

public enum SlotCallBackType
{
    SendSlotStart = 0,
    RecvSlotStart = 1,
    SendSlotSpin = 2,
    RecvSlotSpin = 3,
}

/// <summary>
/// Each stage here is one higher than the same stage in StageEnum (Classic is 2 here and 1 there).
/// None is 0 here but 20 there, so casting the int value between the two enums selects a different
/// stage.
/// </summary>
public enum SlotStageName
{
    None = 0,
    Lasvegas = 1,
    Classic = 2,
    SweetLand = 3,
    Octoberfest = 4,
    JejuIsland = 5,
    China = 6,
    RioCarnival = 7,
    Soccer = 8,
    Jungchu = 9,
    Golf = 10,
    Hounted_House = 11,
    White_of_Secret = 12,
}

public enum SoundDuckingSetting
{
    DoNotDuck = 0,
    OnlyDuckSFX = 1,
    OnlyDuckMusic = 2,
    DuckAll = 3,
}

public enum SoundPocketType
{
    Additive = 0,
    Subtractive = 1,
}

public enum StageEnum
{
    Lasvegas = 0,
    Classic = 1,
    SweetLand = 2,
    Octoberfest = 3,
    JejuIsland = 4,
    China = 5,
    RioCarnival = 6,
    Soccer = 7,
    Jungchu = 8,
    Golf = 9,
    Hounted_House = 10,
    White_of_Secret = 11,
    None = 20,
}

public enum eFadeInOut
{
    None = 0,
    FadeIn_ing = 1,
    FadeOut_ing = 2,
}

public enum eLoginType
{
    Guest = 0,
    Facebook = 1,
    Google = 2,
}

[System.Serializable]
public enum ePosKind
{
    NumLeft = 0,
    NumCenter = 1,
    NumRight = 2,
}

public enum payLineOption
{
    none = 0,
    payLinePlus = 1,
    payLineMinus = 2,
    clearOneLine = 3,
    clearAllLine = 4,
    drawAllLine = 5,
    drawAllNormalMatch = 6,
    drawEachNomarlMatch = 7,
    stopEachNormalMatch = 8,
}

/// <summary>
/// The default value is StopReel at 0, not NONE at 4, so an unassigned reelState field reads as
/// StopReel.
/// </summary>
public enum reelState
{
    StopReel = 0,
    StartReel = 1,
    StopReelReadyAndSpin = 2,
    StopReelEnd = 3,
    NONE = 4,
}
