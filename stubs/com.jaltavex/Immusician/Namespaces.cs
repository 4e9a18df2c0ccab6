// Stand-in for the maker's native engine under its other namespace name (com.immusician.*): the code imports the same engine under both
// names, so every type lives once under com.jaltavex.* and Program's GlobalUsings.cs makes the simple names resolve; these markers only
// let the com.immusician.* using lines resolve. A namespace reaches another assembly only through a type, hence one internal marker each.
namespace com.immusician.BGT
{
    internal static class BGTNamespace
    {
    }
}

namespace com.immusician.BGT.structs
{
    internal static class StructsNamespace
    {
    }
}

namespace com.immusician.Audio
{
    internal static class AudioNamespace
    {
    }
}

namespace com.immusician.MusicalNotation
{
    internal static class MusicalNotationNamespace
    {
    }
}
