/// <summary>
/// 字框的状态, 与WoridBG下的图片同名
/// </summary>
public enum WordBG
{
    Default,
    Unselected,
    Selectde,
    Error,
    Right,
    OnCliiockWord
}

/// <summary>
/// 字的颜色
/// </summary>
public enum WordColor
{
    BLACK,
    WRITE
}

/// <summary>
/// 字在格子里的坐标
/// </summary>
public class WoredPostion
{
    public int x;
    public int y;

    public WoredPostion(int _x, int _y)
    {
        x = _x;
        y = _y;
    }
}
