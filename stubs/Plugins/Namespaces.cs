// Stands in for the namespaces of libraries that src names in `using` lines but takes no type from.
// A namespace without a type is not seen from another assembly, so each holds an internal marker.
namespace BestHTTP.JSON { static class Marker { } }
namespace MiniJSON { static class Marker { } }
namespace CodeStage.AntiCheat.ObscuredTypes { static class Marker { } }
namespace MovementEffects { static class Marker { } }
namespace Cute { static class Marker { } }
namespace NGUI_InternalObjectController { static class Marker { } }
namespace ClientCommon { static class Marker { } }
namespace NetData { static class Marker { } }
namespace Network { static class Marker { } }
namespace PacketType { static class Marker { } }
namespace PopupParam { static class Marker { } }
