// Stand-in for the BestHTTP library: the code only names its HTTPMethods enum; requests go through the
// app's own APIRequest.
namespace BestHTTP
{
    public enum HTTPMethods
    {
        Get,
        Head,
        Post,
        Put,
        Delete,
        Patch,
    }
}
