using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class VersionUpDating : MonoBehaviour,IUIMethod
{
    public Text versionNumber;
    public Text progressText;

    public Image priogress;
    public Button upLoading;

    public GameObject upLoadingGame;
    public GameObject ProgressGame;

    // 下载APP的网址
    public static string DownLoadApkUrl => SingletonMonoManager<GameDataManager>.Instance.ConfigData.DownLoadApkUrl;
    // 当前下载的版本号
    public static string DownLoadVersion = "";

    // 下载文本
    public Text DownLoadUrlText;
    // 下载按钮
    public Button DownLoadUrlButton;

    private void Start()
    {
        versionNumber.text = "v"+ Application.version;

        DownLoadUrlText.text = DownLoadApkUrl;

        DownLoadUrlButton.onClick.AddListener(()=> { 
            Application.OpenURL(DownLoadApkUrl);
        });

        upLoading.onClick.AddListener(()=> {
            upLoadingGame.SetActive(false);
            ProgressGame.SetActive(true);
            DownLoadApk(null, (float progress) =>
            {
                priogress.fillAmount = progress;
                Debug.Log("下载进度 :" + progress);
                progressText.text = Mathf.Floor( progress * 100) + "%";
            });
        });
    }

    /// <summary>
    /// 下载应用方法
    /// </summary>
    public static void DownLoadApk(System.Action endAction = null, System.Action<float> proAction = null)
    {
        SingletonMonoManager<DownLoadTool>.Instance.LoadFile(DownLoadApkUrl, DownLoadVersion, (string path) =>
        {
            new AndroidJavaClass("com.Unity.Tool.UnityTool").CallStatic("InstallAPK",UnityToAndroidTool.GetActivity(), path);
            endAction?.Invoke();
        }, proAction);
    }

    public void Show()
    {
    }

    public void Close()
    {
    }

    public void Refresh()
    {
    }
}
