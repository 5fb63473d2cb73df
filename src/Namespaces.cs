// The game's own namespaces that its files name only in using lines.
namespace pb { }
namespace PbMethod { }
namespace GameProtocol { }
namespace Http { }
namespace Holders { }
namespace RS2 { }
namespace taiwan { }
namespace Assets.Scripts { }
namespace Assets.Scripts.Model { }
namespace Assets.Scripts.Server { }
namespace battle.common { }
