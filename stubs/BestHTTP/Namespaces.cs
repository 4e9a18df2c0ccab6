// Stand-in for the BestHTTP library's namespaces that the code only imports and takes no type from.
// A namespace reaches another assembly only through a type, hence one internal marker each.
namespace BestHTTP.Extensions
{
    internal static class ExtensionsNamespace
    {
    }
}

namespace BestHTTP.Forms
{
    internal static class FormsNamespace
    {
    }
}

namespace BestHTTP.JSON.LitJson
{
    internal static class LitJsonNamespace
    {
    }
}
