// Stand-in for the maker's native audio engine namespaces the code only imports (its Unity bindings and common libraries).
// A namespace reaches another assembly only through a type, hence one internal marker each.
namespace U3dAudioProcess
{
    internal static class U3dAudioProcessNamespace
    {
    }
}

namespace HoloAudioProcess
{
    internal static class HoloAudioProcessNamespace
    {
    }
}

namespace AudioProcessUnity.OSX
{
    internal static class OSXNamespace
    {
    }
}

namespace JaltaVex
{
    internal static class JaltaVexNamespace
    {
    }
}

namespace JaltaVexCommon
{
    internal static class JaltaVexCommonNamespace
    {
    }
}

namespace jaltavexc
{
    internal static class JaltavexcNamespace
    {
    }
}
