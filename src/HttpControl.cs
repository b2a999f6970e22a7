/*
 * Wraps one request to the game server, or one image download, run as a Unity coroutine. A caller
 * builds an instance, attaches handlers to its incident and starts SendMsg or GetIcon with
 * StartCoroutine. SendMsg adds the black_box value to the JSON body and encrypts the body when
 * IsAES is set. It then sends the body with the token header, reads the Appver header, decrypts
 * the reply and flags account-problem codes before firing OnCompleted or OnError. GetIcon fetches
 * a texture and reports it with the index given at construction, and GetIsWancheng turns true only
 * after a successful completion.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class HttpControl
{
    private string url;
    public string content;
    public string  token;
    public string black_box;
    /// <summary>
    /// 1 selects POST in SendMsg; any other value selects GET.
    /// </summary>
    private int method = 1;
    /// <summary>
    /// Passed back through TextureCompleted so a caller running several icon downloads can tell
    /// which one finished.
    /// </summary>
    private int textureIndex;

    public HttpIncident incident;

    /// <summary>
    /// Set true only when a reply reaches the callbacks in SendMsg or a texture arrives in GetIcon;
    /// only the constructors reset it, so a reused instance keeps reporting true.
    /// </summary>
    private bool isWancheng = false;

    Dictionary<string, string> Headers = new Dictionary<string, string>()
    {
        {
            "Content-Type","application/json;charset=utf-8"
        },
        {
            "X-Auth-Token",""
        }
    };

    /// <summary>
    /// When true, request bodies are encrypted and replies decrypted; when false, both travel as
    /// plain text and an extra header is added.
    /// </summary>
    private static bool IsAES=true;//开启url加密

    public HttpControl(string url, string content,string token, int method = 1)
    {
        incident = new HttpIncident();
        this.url = url;
        this.content = content;
        this.token = token;
        isWancheng = false;
        this.method = method;
    }
    /// <summary>
    /// 获取头像的使用方法
    /// </summary>
    /// <param name="url"></param>
    /// <param name="textureIndex"></param>
    public HttpControl(string url, int textureIndex = 1)
    {
        incident = new HttpIncident();
        this.url = url;
        isWancheng = false;
        this.textureIndex = textureIndex;
    }

    public HttpControl(string url)
    {
        incident = new HttpIncident();
        this.url = url;
        isWancheng = false;
    }

    /// <summary>
    /// Parses content as JSON and adds or replaces its black_box key; null or empty content yields
    /// an object holding only black_box. Non-empty content must be JSON object text, because the
    /// key is set by name.
    /// </summary>
    public JsonData GetPostTONGDUNData(string content)
    {
        JsonData jsonData;

        if (content == null|content== "")
        {
           jsonData = new JsonData
            {
                ["black_box"] = TongdunManager.black_box
            };
        }
        else { 
        jsonData = JsonMapper.ToObject(content);
        jsonData["black_box"] = TongdunManager.black_box;
        }

        return jsonData;
    }

    public IEnumerator SendMsg(Action action = null)
    {
        Debug.Log("请求地址：" + url);
        UnityWebRequest webRequest = new UnityWebRequest(url, method == 1 ? "POST" : "GET");
        // The field is overwritten with the serialized object, so from here on content is never
        // empty and the body is always attached.
        content = GetPostTONGDUNData(content).ToJson();
        Debug.Log("传入的数据是 :" + content);
        if (content != "" & content != null)
        {
            byte[] bytes;

            // Encrypted text has '+' and '/' swapped for '-' and '_', so "ab+c/d" becomes
            // "ab-c_d"; the reply is mapped back the other way before it is decrypted.
            if (IsAES)
            {
                //url 加密
                bytes = System.Text.Encoding.UTF8.GetBytes(AESTool.Encrypte(content).Replace("+", "-").Replace("/", "_"));
            }
            else
            {
                //url 明文
                bytes = System.Text.Encoding.UTF8.GetBytes(content);
            }

            webRequest.uploadHandler = new UploadHandlerRaw(bytes);
        }
        if (!IsAES)
        {
            webRequest.SetRequestHeader("X-Debug-Secret", "YOUR_DEBUG_SECRET");
        }

        // Requests built with an empty token, such as registration, send no X-Auth-Token header at
        // all.
        if (!string.IsNullOrEmpty(token))
        {

            webRequest.SetRequestHeader("X-Auth-Token", token);
   
        }

        webRequest.downloadHandler = new DownloadHandlerBuffer();
        UnityWebRequestAsyncOperation ao = webRequest.SendWebRequest();
  
            // Resumes once the request finishes; a failed transfer still continues below, where
            // its error is only logged.
            yield return ao;

       //格式转换，解密,字段缺失情况的处理
        try
        {
            if (ao.webRequest.isDone)
            {
                Debug.Log("WEB_HTTP_错误信息是 :"+ ao.webRequest.error);



                string result = "";

                result = ao.webRequest.downloadHandler.text;
            
                    Debug.Log("\n请求地址：" + url + "\n网络请求返回数据" + result);
                // Any exception from reading the Appver header or from IsUPDingAPP is logged and
                // rethrown, so the outer catch fires OnError and this reply never reaches
                // OnCompleted.
                try
                {
                    string appver_msg = ao.webRequest.GetResponseHeader("Appver");
                    Debug.Log("###################### 强制更新版本号 ######################  : "+appver_msg);

                    UnityConfig.IsUPDingAPP(appver_msg);
                }
                catch (Exception)
                {

                    Debug.Log("###################### 强制更新版本号获取错误 ###################### ");
                    throw;
                }


                try
                {
                    if (result != null)
                    {
                        if (IsAES)//开启url 解密
                        {
                            result = AESTool.Decrypte(result.Replace("-", "+").Replace("_", "/"));
                            Debug.Log("\n请求地址：" + url + "\n网络请求返回数据" + result);
                            JsonData des_result = JsonMapper.ToObject(result);
                            string code = des_result["code"].ToString();

                            // Each listed code shows the same global warning; the reply still goes
                            // on to OnCompleted afterwards.
                            switch (code)
                            {
                                case "200004":
                                case "200006":
                                case "200009":
                                case "200010":
                                case "200011":
                                case "200024":
                                case "200025":
                                case "200026":
                                    SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("账户异常!");
                                    break;
                            }
                            // 200009 also matched the switch above, so it gets both the warning
                            // and the AbnormalAccount screen.
                            if (des_result["code"].ToString() == "200009")
                            {
                                SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.AbnormalAccount);
                            }
                        }
                        // Handlers receive the decrypted text when IsAES is on and the raw body
                        // otherwise; OnCompleted runs before action.
                        incident?.OnCompleted?.Invoke(result);
                        action?.Invoke();
                        isWancheng = true;
                    }
                }
                catch (Exception e)//捕捉json格式错误异常
                {
                    // A reply that fails to decrypt or parse, or that lacks a code field, ends
                    // here and fires OnError instead of OnCompleted.
                    Debug.Log(e);
                    Debug.Log($"请求出错！！！！！！！！！！！！{e}");
                    incident?.OnError?.Invoke();
                }
            }
            else
            {
                Debug.Log("error receiving." + ao.webRequest.error);
                //加载不出来
                incident?.OnError?.Invoke();
            }
        }
        catch (Exception e)//捕捉请求信息
        {
            Debug.Log($"请求出错！！！！！！！！！！！！{e}");
            incident?.OnError?.Invoke();
        }
        // Every exception above is caught, so the request is disposed on every path once it has
        // been sent.
        webRequest.Dispose();
    }

    public IEnumerator GetIcon(Action<Texture> action = null)
    {


        // An empty url ends the coroutine with no callback and no log, and isWancheng stays false.
        if (url == "")
            yield break;
        UnityWebRequest webRequest = new UnityWebRequest(url);
        DownloadHandlerTexture downloadHandlerTexture = new DownloadHandlerTexture();
        webRequest.downloadHandler = downloadHandlerTexture;
        UnityWebRequestAsyncOperation ao = webRequest.SendWebRequest();
        yield return ao;
        // On failure the error is only logged, and neither action nor any incident handler is
        // called.
        if (string.IsNullOrEmpty(ao.webRequest.error))
        {
            action?.Invoke(downloadHandlerTexture.texture);
            // action runs first, then TextureCompleted with the index chosen at construction.
            incident.TextureCompleted?.Invoke(textureIndex, downloadHandlerTexture.texture);
            isWancheng = true;
        }
        else
        {
            Debug.Log("error receiving.");
        }
        webRequest.Dispose();
    }

    public bool GetIsWancheng=>isWancheng;


}

public class WebRequestCert : CertificateHandler
{
    protected override bool ValidateCertificate(byte[] certificateData)
    {
        return true;
    }
}

public class HttpIncident
{
    /// <summary>
    /// Receives the reply text after the account-code checks have run.
    /// </summary>
    public Action<string> OnCompleted;
    /// <summary>
    /// Takes no details and fires on any failure in SendMsg; GetIcon never calls it.
    /// </summary>
    public Action OnError;
    public Action<int, UnityEngine.Texture> TextureCompleted;
}
