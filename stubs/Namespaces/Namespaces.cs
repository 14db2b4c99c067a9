// Namespaces that the game imports and never uses, declared empty so that the imports resolve.
namespace DG.Tweening { }
namespace CodeStage.AntiCheat.ObscuredTypes { }
namespace SimpleJSON { }
namespace Taltelor.SNS.Util { }
namespace MajesticSDK { }
namespace Common.Utils { }
namespace GameLobby { }
namespace BlackJack { }
namespace UnityEngine.Events { }
