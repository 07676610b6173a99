/*
 * Confirmation panel: OnActive stores a callback and shows the panel, and confirming hides it
 * before running the latest stored callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 洗头面板: 确认后关闭并回调
/// </summary>
public class WashingPanel : MonoEnhanced
{
    [SerializeField] private EButton ConfirmButton;
    private Action mCallback;

    public override void Init()
    {
        base.Init();
        ConfirmButton.SetClickEvent(OnClickConfirm, false);
        Disable();
    }

    public void OnActive(Action callback)
    {
        mCallback = callback;
        Enable();
    }

    private void OnClickConfirm()
    {
        Disable();
        // Each OnActive replaces the callback, so only the latest one runs.
        mCallback();
    }
}
