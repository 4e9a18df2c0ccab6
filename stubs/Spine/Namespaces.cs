// Stand-in for the Spine animation runtime: the code only imports the namespace and takes no type from it.
// A namespace reaches another assembly only through a type, hence the one internal marker.
namespace Spine.Unity
{
    internal static class SpineUnityNamespace
    {
    }
}
