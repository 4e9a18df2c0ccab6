// The app's namespaces that first-commit files import with `using` but take no type from.
namespace CSUtils.Tools { }
namespace CSUtils.ObjPool { }
namespace CSUtils.BinaryUtils { }
namespace CSUtils.CC { }
namespace CCNetClientEx { }
namespace U3dUtils.CCNet { }
namespace DallaBexCommon { }
namespace separatepart { }
namespace UnityCommon { }
namespace AutoCodeConfig { }
namespace UIFrame { }
namespace CSExcelTools { }
namespace CSJsonTools { }
namespace CSUtils.txt { }
