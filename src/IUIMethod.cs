/// <summary>
/// 每个页面由UIManagerFramework打开、关闭、刷新
/// </summary>
public interface IUIMethod
{
    void Show();
    void Close();
    void Refresh();
}
