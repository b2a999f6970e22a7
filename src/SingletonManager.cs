/*
 * Lazily creates one shared instance of a plain class with new T() on first access, calling Init
 * if it implements BaseInit.
 */
using UnityEngine;

public class SingletonManager<T> where T : new()
{
    private static T _instance = default(T);

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
                (_instance as BaseInit)?.Init();
            }

            return _instance;
        }
    }
}
