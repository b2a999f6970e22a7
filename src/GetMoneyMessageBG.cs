/// <summary>
/// 提现失败的提示, 内容由HttpTool.WXPay设置
/// </summary>
public class GetMoneyMessageBG : MessagePage
{
    /// <summary>
    /// These are static, so they can be set before the page opens; Refresh then shows message.
    /// </summary>
    public static string code;
    public static string message;

    protected override UIName PageName => UIName.GetMoneyMessageBG;

    protected override string Message => message;
}
