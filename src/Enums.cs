// The game's top-level enums.
public enum AdShowResult { Failed, CancelledByUser, Showed, Installed }
/// <summary>
/// CarControler.Update does any work only in Play.
/// </summary>
public enum GameState { Play, Pause, PurchaseQuestion, Repechage, GameOver, Telegram, Quest, EndOfLeague, RankingTable, EasterEgg }
/// <summary>
/// Idle, SpeedUp and Braking are the drivable states; a CarControler starts in Waitning.
/// </summary>
public enum CarState { Idle, Waitning, Starting, Braking, SpeedUp, DriverOut, PassengerWithShipmentWaiting, PassengerEntering, PassengerExiting, Jump, Crashed }
/// <summary>
/// Only TaxiSamand and TaxiPride get their own engine sound; every other type uses Peugeot's.
/// </summary>
public enum CarType { TaxiPeugeot206, TaxiSamand, TaxiPride, TaxiL90, Nissan, PersonalOldBenz, PersonalChevroletCamaro }
public enum HealthState { Normal, HalfRuined, Ruined }
public enum SectionType { None, Alley, JumpRoad, NoOverSpeed, NoHorn, NoStop, CrossRoad, EndTrip }
public enum PoliceCarState { None, Detecting, Gereftan }
/// <summary>
/// CarControler raises Overspeed, Horn and Stop itself.
/// </summary>
public enum Abuse { Overspeed, Horn, Stop, Mooii }
public enum TrafficBoardType { CrossRoad, NoHorn, OverSpeed, NoPark }
public enum TrafficLightState { Green, Yellow, Red }
public enum SwipeX { Right, Left }
/// <summary>
/// Values index GamePlayHUD.StatePanels, so the panel array must follow this order.
/// </summary>
public enum GamePlayHUDState { Hide, Start, Normal, DriverOut, WaitForGetOutOrGo, ShowedDontTouchable }
public enum PauseHUDState { Hide, Resume, Pause }
public enum RepechageHUDState { Hide, Show }
public enum GameOverHUDState { Hide, Show }
public enum ChunkType { Normal, CrossRoad }
public enum Consumables { BreakePad, Oil, Pile, Tire }
public enum LoginState { Offline, Online }
public enum UIPanel { FirstPage, LoginPage, LogoPage, SelectCar, SelectMap }
public enum StoreTabs { ShopCar, Driver, Musics, Horns }
public enum SubDialogTypes
{
    NotEnoughCoin, CustomMessage, WantSeeVidoeAdAndGetCoin, SuccesfullWatchingAdsForCoin, NoVideoAdAvailbe,
    ServerNumberNotFind, ServerSuccesfull, ServerFriendFullFriend, ServerMineFully, ServerThisNumberUsed,
    ServerNoResponse, ServerYourNumberInput, ServerNoAvailbeNumber, GameUpdate, AvialbeMissionUpdatGame, Exit
}
public enum GalvelioEaseMode { Linear, CubicIn, CubicOut, CubicInOut }
// Car: the neutral type of traffic and parked cars (Obstacle.Interact plays no crash clip for it).
public enum ObstacleType { Car, Barrel, Cone, Trash, JumpRoad }
/// <summary>
/// Stopple obstacles crash the player's car; others are knocked aside.
/// </summary>
public enum ObstacleField { None, Stopple }
public enum ObstacleCarState { Normal, Acc, ChangingLine, Crash }
public enum ObstacleCarType { Pegout206, Samand, Nissan, Pride, L90 }
/// <summary>
/// CarControler sends only StartEngine, Acc, Brake, Moving and Idle.
/// </summary>
public enum CarAudioState { Off, Starting, StartEngine, StartMoving, Moving, Brake, Idle, Acc }
public enum MinigameType { ParkDobl, LayiBazi }
public enum ParkState { Wait, Idle, GotoPark, Crash, Parked }
public enum TopDownSelectState { None }
public enum TopDownCarStateLive { Live, Dead }
public enum UiGroups { General }
public enum CarAudioType { Peugeot, Samand, Pride }
public enum CarMusicMode { }
public enum mulctUiState { }
