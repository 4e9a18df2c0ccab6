// Stand-in for the Beebyte Obfuscator: the code only imports the namespace and takes no type from it.
// A namespace reaches another assembly only through a type, hence the one internal marker.
namespace Beebyte.Obfuscator
{
    internal static class BeebyteObfuscatorNamespace
    {
    }
}
