// Stand-in for the Org.Json library: the code only imports the namespace and takes no type from it.
// A namespace reaches another assembly only through a type, hence the one internal marker.
namespace Org.Json
{
    internal static class OrgJsonNamespace
    {
    }
}
