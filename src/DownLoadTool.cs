using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class DownLoadTool : SingletonMonoManager<DownLoadTool>
{
    static public string persistentPath => Application.persistentDataPath;

    /// <summary>
    /// 获取文件版本下载路径
    /// </summary>
    /// <param name="url"></param>
    static public string GetSavePath(string url, string version = "")
    {

        string suffix = GetSuffix(url);

        string fileName = $"{GetFileName(url)}{version}.{suffix}";

        return Path.Combine(Path.Combine(persistentPath, "DownLoadApk"), fileName);
    }

    public void DownLoadInstall(string url)
    {
        SingletonMonoManager<DownLoadTool>.Instance.LoadFile(url, "1", (string path) => {
            
            new AndroidJavaClass("com.solrezo.install.Tool").CallStatic("InstallAPK",UnityToAndroidTool.GetActivity(), path);
        });
    }

    /// <summary>
    /// 加载任意文件到指定路径
    /// </summary>
    /// <param name="url"></param>
    public void LoadFile(string url, string _suffix = "", System.Action<string> endAction = null, System.Action<float> proAction = null)
    {
        if (!string.IsNullOrEmpty(url + _suffix))
        {
            if (!File.Exists(GetSavePath(url + _suffix, _suffix)))
            {
                CreatePath(Path.Combine(persistentPath, "DownLoadApk"));
                StartCoroutine(DownLoadFileByUnityWebRequest(url, _suffix, endAction, proAction));
            }
            else
            {
                endAction?.Invoke(GetSavePath(url + _suffix, _suffix));
            }
        }
        else
        {
            Debug.LogError("WebUtils error: url is null!");
        }
    }

    /// <summary>
    /// 下载文件
    /// </summary>
    /// <param name="url"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    IEnumerator DownLoadFileByUnityWebRequest(string url, string _suffix = "", System.Action<string> callback = null, System.Action<float> proAction = null)
    {
        WWW uwr = new WWW(url);
        while (!uwr.isDone)
        {
            proAction?.Invoke(uwr.progress);
            yield return null;
        }
        yield return uwr;
        if (!string.IsNullOrEmpty(uwr.error))
        {
            Debug.LogError("WebUtils error: " + uwr.error);
            uwr.Dispose();
            yield break;
        }
        Debug.Log(uwr.bytes.Length);


        if (url.Substring(0, 4) == "http")
        {
            Debug.Log(GetSavePath(url + _suffix));
            SaveAssets(GetSavePath(url + _suffix, _suffix), uwr.bytes);
        }
        uwr.Dispose();
        callback?.Invoke(GetSavePath(url + _suffix, _suffix));
    }

    /// <summary>
    /// 存储游戏资源下载方法
    /// </summary>
    /// <param name="name"></param>
    /// <param name="bytes"></param>
    public static void SaveAssets(string path, byte[] bytes)
    {
        System.IO.FileStream fs = new FileStream(path, FileMode.Create);
        fs.Write(bytes, 0, bytes.Length);
        fs.Close();
    }

    /// <summary>
    /// 获取文件名
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public static string GetFileName(string url)
    {
        string[] parts = url.Split('.');
        string[] fileNameArr = parts[parts.Length - 2].Split('/');
        return fileNameArr[fileNameArr.Length - 1];
    }

    /// <summary>
    /// 创建新资源路径
    /// </summary>
    private static void CreatePath(string path)
    {
        if (Directory.Exists(path))
        {
            foreach (string file in Directory.GetFiles(path))
            {
                File.Delete(file);
            }
            Directory.Delete(path);
        }

        Directory.CreateDirectory(path);
    }

    /// <summary>
    /// 获取文件后缀
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public static string GetSuffix(string url)
    {
        return "apk";
    }


}
