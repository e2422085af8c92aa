namespace bfbqf.UserCenter
{
    /// <summary>
    /// 登录用户信息：what the login hands to the main window.
    /// </summary>
    public class TUserInfo
    {
    }
}
