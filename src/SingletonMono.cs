/*
 * Lazy singleton base: the first Instance read creates a GameObject named after T and adds T. Init
 * is empty here for subclasses to override.
 */
using UnityEngine;

/// <summary>
/// 单例基类: 第一次取Instance时创建挂载物体, 由启动类按顺序调用Init
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : SingletonMono<T>
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            // Unity's == treats a destroyed object as null, so a destroyed instance is recreated
            // on the next access.
            if (mInstance == null)
            {
                mInstance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return mInstance;
        }
    }

    public virtual void Init()
    {
    }
}
