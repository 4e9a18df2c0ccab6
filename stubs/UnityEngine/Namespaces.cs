// Stand-in for the UnityEngine namespaces the code only imports (SceneManagement, Audio, SocialPlatforms).
// A namespace reaches another assembly only through a type, hence one internal marker each.
namespace UnityEngine.SceneManagement
{
    internal static class SceneManagementNamespace
    {
    }
}

namespace UnityEngine.Audio
{
    internal static class AudioNamespace
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    internal static class SocialPlatformsNamespace
    {
    }
}
