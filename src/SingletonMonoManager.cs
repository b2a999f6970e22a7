/*
 * Gives each component type one shared instance: first access looks for one in the loaded scenes,
 * otherwise creates a GameObject carrying T, keeps it across scene loads and calls Init when T
 * implements BaseInit.
 */
using UnityEngine;

// T表示派生类

/// <summary>
/// 泛型单例基类
/// </summary>
public class SingletonMonoManager<T> : MonoBehaviour where T : Component
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;

                if (_instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name, typeof(T)); //动态挂
                    DontDestroyOnLoad(obj);
                    _instance = obj.GetComponent<T>();
                    (_instance as BaseInit)?.Init();
                }
                else
                {
                    // A scene-found instance is used as is, and Init is not called on this path.
                    Debug.LogWarning("Instance is already exist!");
                }
            }

            return _instance;
        }
    }

    protected void Awake()
    {
        _instance = this as T;
        DontDestroyOnLoad(this);
    }
}
