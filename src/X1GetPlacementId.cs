/*
 * Returns toponID, unless ATSDKManager's TopOnOptimize_SW is on; then it returns the string from
 * calling the static Java method methodNmae with x1ID.
 */
using UnityEngine;

public class X1GetPlacementId : SingletonManager<X1GetPlacementId>  
{

    public string GetX1Id(string methodNmae,int x1ID,string toponID)
    {
        string id = toponID;
        if (SingletonMonoManager<ATSDKManager>.Instance.TopOnOptimize_SW)
        {
            AndroidJavaObject jo = new AndroidJavaObject("com.sntech.ads.SNADS");
            id= jo.CallStatic<string>(methodNmae, x1ID);
            Debug.Log("SNMediation" + methodNmae+ "获取id"+id);
        }
        return id;
    }
}
