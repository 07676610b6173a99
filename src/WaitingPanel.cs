/*
 * Shows a text, then after the given seconds hides itself and runs the callback, timed by a
 * coroutine on this panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 等待面板: 显示选项的确认文本, 时间到后关闭并回调
/// </summary>
public class WaitingPanel : MonoEnhanced
{
    [SerializeField] private Text ContentText;

    public override void Init()
    {
        base.Init();
        Disable();
    }

    public void SetAnim(int optionId, string text, float time, Action callback)
    {
        Enable();
        ContentText.text = text;
        // The coroutine belongs to this panel, so deactivating it before the time is up cancels
        // the callback.
        this.StartCoroutineDelay(time, () =>
        {
            Disable();
            callback();
        });
    }
}
