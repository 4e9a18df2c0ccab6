/// <summary>
/// 登录用户的资料(宿主登录后填)；没有登录时是空的，也不是会员
/// </summary>
public class MyUserData : Singleton<MyUserData>
{
    public class UserData
    {
        public bool isVIP;
    }

    /// <summary>
    /// Created together with the singleton, so isVIP starts false.
    /// </summary>
    public UserData userData = new UserData();
}
