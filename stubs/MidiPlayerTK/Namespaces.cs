// Stand-in for the Maestro MidiPlayerTK library: the code only imports the namespace and takes no type from it.
// A namespace reaches another assembly only through a type, hence the one internal marker.
namespace MidiPlayerTK
{
    internal static class MidiPlayerTKNamespace
    {
    }
}
