namespace DALMERO.Infrastructure.Utility.App
{
    /// <summary>
    /// 表示执行操作的用户的基本信息
    /// </summary>
    public class BasicUserInfo
    {
    }
}
