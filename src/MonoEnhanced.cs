/*
 * Base for panels: Init does nothing here, and Enable and Disable only set the object's active
 * state, which subclasses extend.
 */
using UnityEngine;

/// <summary>
/// 面板基类: Init由上级调用, Enable/Disable显示和隐藏
/// </summary>
public class MonoEnhanced : MonoBehaviour
{
    public virtual void Init()
    {
    }

    public virtual void Enable()
    {
        gameObject.SetActive(true);
    }

    public virtual void Disable()
    {
        gameObject.SetActive(false);
    }
}
