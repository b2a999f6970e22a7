/*
 * Holds small shared helpers: clock formatting and Unix-time conversions, a runner that calls
 * server-data callbacks one by one, an ID builder, world-to-canvas position mapping, and
 * ArticleScope, a float range used for random rewards.
 */
using System;
using UnityEngine;

public static class MyTool
{
    //秒转时间
    public static string Time_GetMinuSec(int timeSec)
    {
        string value = "";
        int minutes = timeSec / 60;
        int seconds = timeSec % 60;
        // Each part under 10 gets a leading zero, and minutes are not wrapped into hours; for
        // example, 125 gives "02:05" and 3725 gives "62:05".
        if (seconds >= 10)
        {
            if (minutes >= 10)
            {
                value += minutes + ":" + seconds;
            }
            else
            {
                value += "0" + minutes + ":" + seconds;
            }
        }
        else
        {
            if (minutes >= 10)
            {
                value += minutes + ":" + "0" + seconds;
            }
            else
            {
                value += "0" + minutes + ":" + "0" + seconds;
            }
        }
        return value;
    }

    ///获取当前时间时间戳
    public static long Time_GetCurrentSeconds()
    {
        // Seconds since the Unix epoch, taken from UTC, so the device time zone does not change
        // the result.
        return new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds();
    }

    /// <summary>
    /// ///时间戳转换
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string Time_SecondsToDate(long time)
    {
        // The seconds are added to the UTC epoch and the result is turned into local time, with
        // the offset of that date.
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(time).ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
    }

    /// <summary>
    /// 秒转为DateTime时间单位
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static DateTime Time_ConvertLongToDateTime(long timeStamp)
    {
        // The local offset is taken for the epoch date and then kept, unlike Time_SecondsToDate,
        // which converts at the target date.
        DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
        // Appending seven zeros multiplies by 10^7, turning seconds into 100-nanosecond ticks; for
        // example, 90 becomes 900000000 ticks, which is 90 seconds.
        return dateTimeStart.Add(new TimeSpan(long.Parse(timeStamp + "0000000")));
    }

    /// <summary>
    /// 把服务器的数据下发给各个系统,这里数据格式还是用的各个系统得到的数据格式
    /// </summary>
    /// <param name="callBack"></param>
    public static void SetHttpDataToUnity(params Action[] callBack)
    {
        // A callback that throws is logged and skipped, so the rest still run in order.
        for (int i = 0; i < callBack.Length; i++)
        {
            try
            {
                callBack[i]();
            }
            catch (Exception)
            {
                Debug.Log("WEB_HTTP_服务器数据同步错误!");
                continue;

            }
        }
    }

    /// <summary>
    /// 创建UUID
    /// </summary>
    /// <returns></returns>
    public static string CreateUUID()
    {
        // The device id, the current Unix seconds and a number from 0 to 999 are joined with no
        // separator.
        return SingletonMonoManager<HttpTool>.Instance.GetDeviceInfo()["td_device_id"] + Time_GetCurrentSeconds().ToString() + UnityEngine.Random.Range(0, 1000);
    }

    /// <summary>
    /// 世界坐标转UI坐标
    /// </summary>
    /// <param name="targetWordPos"></param>
    /// <returns></returns>
    public static Vector2 GetUGUIUIPos(Vector3 targetWordPos)
    {
        Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, targetWordPos);
        // Both conversions use the main camera, and the target rectangle belongs to the object
        // named Canvas.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GameObject.Find("Canvas").GetComponent<RectTransform>(), screenPoint, Camera.main, out var target);
        return target;
    }


}
/// <summary>
/// A float range whose bounds may be given in either order.
/// </summary>
[Serializable]
public struct ArticleScope
{
    public float startScope; //范围起点
    public float endScope; //范围终点
    public ArticleScope(float startScope, float endScope)
    {
        this.endScope = endScope;
        this.startScope = startScope;
    }
    /// <summary>
    /// Both bounds are equal, so Range returns exactly this value.
    /// </summary>
    public ArticleScope(float Scope)
    {
        this.endScope = Scope;
        this.startScope = Scope;
    }
    /// <summary>
    /// 判断目标是否在起点到终点的限制范围内
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool Contain(float num)
    {
        // Inclusive at both ends; it compares against the fields as stored, without the reordering
        // that Range does.
        if (num <= this.endScope && num >= this.startScope)
        {
            return true;
        }
        return false;
    }
    public float Range()
    {
        Debug.Log($"startScope{startScope}endScope{endScope}");
        // The bounds are put in order first, and the float overload of Random.Range can return
        // either bound.
        return UnityEngine.Random.Range(startScope >= endScope ? endScope : startScope, startScope >= endScope ? startScope : endScope);
    }
}
