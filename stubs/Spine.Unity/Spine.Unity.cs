// Stand-in for the Spine runtime for Unity: the code only imports the namespace Spine.Unity and takes no type from it.
// A namespace reaches another assembly only through a type, hence the one internal marker.
namespace Spine.Unity
{
    internal static class SpineUnityNamespace
    {
    }
}
