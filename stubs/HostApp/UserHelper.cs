// Stand-in for the host app's sign-in service: not logged in, no user id or phone number, unless a test sets them.
public class UserHelper
{
    public bool isLogin;
    public string UID = "";
    public string TELPHONE = "";
}
