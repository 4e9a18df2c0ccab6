// The app's namespaces that the IGames data records import with `using` but take no type from.
namespace StruggleStart { }
namespace U3d_Runtime { }
namespace AppGames.CoreGames { }
namespace AppCore.CoreData { }
namespace AppLogic.WWW_Modules { }
namespace AppLogic.NPC_Modules { }
namespace U3dHotfix.CoreData { }
namespace U3dHotfix.NPC_Modules { }
namespace U3dHotfix.Games { }
namespace U3dHotfix.ProtocolBuffers.CSharp { }
namespace U3dHotfix.IGames.GMusic2101 { }
namespace IMMusician.IGames { }
namespace U3dCore { }
namespace U3dCommon { }
namespace AudioExport { }
namespace BMusic { }
