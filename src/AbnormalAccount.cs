/// <summary>
/// 账户异常页面, 服务器拒绝该账户时打开
/// </summary>
public class AbnormalAccount : MessagePage
{
    /// <summary>
    /// This is the page that the inherited close button asks UIManagerFramework to close.
    /// </summary>
    protected override UIName PageName => UIName.AbnormalAccount;

    protected override string Message => "账户异常,已被限制使用!";
}
