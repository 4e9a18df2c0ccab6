// Stand-in for the maker's native engine namespaces the code only imports (com.jaltavex.common).
// A namespace reaches another assembly only through a type, hence one internal marker.
namespace com.jaltavex.common
{
    internal static class CommonNamespace
    {
    }
}
