// Stand-in for the maker's native engine namespaces the code only imports (com.jaltavex.common, the BGT score parser's Unity bindings,
// the score component namespaces). A namespace reaches another assembly only through a type, hence one internal marker each.
namespace com.jaltavex.common
{
    internal static class CommonNamespace
    {
    }
}

namespace com.jaltavex.BGT.Score
{
    internal static class ScoreNamespace
    {
    }
}

namespace com.jaltavex.BGT.Score.MusicScoreComponent.Note
{
    internal static class NoteNamespace
    {
    }
}

namespace BGT
{
    internal static class BGTNamespace
    {
    }
}

namespace BGTParseUnity
{
    internal static class BGTParseUnityNamespace
    {
    }
}

namespace BGTParseUnity.OSX
{
    internal static class OSXNamespace
    {
    }
}
