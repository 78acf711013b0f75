using UnityEngine;

/// <summary>
/// The last awakened component of type T is the static instance.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    static T _instance;

    #region Properties
    public static T Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    protected virtual void Awake()
    {
        _instance = (T)this;
    }
}
