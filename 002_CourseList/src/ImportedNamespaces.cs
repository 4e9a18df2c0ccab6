// The app's namespaces that first-commit files of 002 import with `using` but take no type from.
namespace DJ { }
namespace CommUtils { }
namespace AppUtils { }
namespace U3dFixCommon { }
namespace PDHelper { }
namespace CSSoundMin { }
namespace CSDataModel { }
namespace CSXLua { }
namespace CSXLua.ET { }
namespace CSXLua.Utils { }
namespace AppDto { }
namespace IMMusician { }
namespace Media { }
namespace U3dHotfix.IGames { }
