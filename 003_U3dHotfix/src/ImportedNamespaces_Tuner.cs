// The app's namespaces that the tuner files (TunerLand1004.cs, TunerScene1004.cs, TunerScene1004.2.cs) import with `using` but take no type from.
namespace JaltaVex { }
namespace Assets.Scripts.Config { }
namespace Core.UI { }
namespace Com.IMMusician.Tuner { }
namespace Md5 { }
namespace AppScripts.EngineCore.Utils { }
namespace Platform { }
namespace UI00.Logic { }
