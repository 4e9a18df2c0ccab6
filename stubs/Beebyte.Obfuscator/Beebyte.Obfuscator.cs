// Stand-in for the Beebyte obfuscator: the code only imports the namespace and uses none of its attributes.
// A namespace reaches another assembly only through a type, hence the one internal marker.
namespace Beebyte.Obfuscator
{
    internal static class BeebyteObfuscatorNamespace
    {
    }
}
