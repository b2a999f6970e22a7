/// <summary>
/// 单例创建时调用的初始化
/// </summary>
public interface BaseInit
{
    void Init();
}
