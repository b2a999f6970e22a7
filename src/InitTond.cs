using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public abstract class FMCallback : AndroidJavaProxy
{
    public FMCallback() : base("cn.tongdun.android.shell.inter.FMCallback")
    { }
    public abstract void onEvent(string id);
}

public class TongDunGame : MonoBehaviour
{
    private void Awake()
    {
        // 场景切换时，节点不销毁
        DontDestroyOnLoad(this.gameObject);
        TongdunManager.Init(UnityToAndroidTool.GetActivity(), TDType(), 1, new BlackBoxCallback());
        StartCoroutine(GetTongDunID());

    }


    IEnumerator GetTongDunID()
    {
        yield return new WaitForSeconds(30);
        TongdunManager.Init(UnityToAndroidTool.GetActivity(), TDType(), 1, new BlackBoxCallback());
    }

    // 资料获取 可以随时获得
    public static string TDType()
    {
        return TongdunManager.ENV_PRODUCTION;
    }
}
