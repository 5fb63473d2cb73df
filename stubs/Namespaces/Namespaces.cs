// Stand-ins for outside libraries that the game's files name only in `using` lines and use nothing
// from: HOTween (Holoville.HOTween), JsonFx (JsonFx.Json), LuaFramework, ootii's message dispatcher
// (com.ootii.Messages), Stores, Unity's UnityEngineInternal, Valtalin.Pegasus.Platform and
// TawGameFramework. Each is declared once here. An empty namespace does not reach another
// assembly, so each holds one internal type that only makes it exist.
namespace Holoville.HOTween { internal static class NamespaceMarker { } }
namespace JsonFx.Json { internal static class NamespaceMarker { } }
namespace LuaFramework { internal static class NamespaceMarker { } }
namespace com.ootii.Messages { internal static class NamespaceMarker { } }
namespace Stores { internal static class NamespaceMarker { } }
namespace UnityEngineInternal { internal static class NamespaceMarker { } }
namespace Valtalin.Pegasus.Platform { internal static class NamespaceMarker { } }
namespace TawGameFramework { internal static class NamespaceMarker { } }
