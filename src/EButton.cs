/*
 * A click first plays AudioManager sound 2 if asked, then runs the stored action. Each
 * SetClickEvent replaces the previous one; before any call, a click does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 按钮: 点击时执行设置的事件
/// </summary>
public class EButton : MonoBehaviour, IPointerClickHandler
{
    private Action mClickEvent;
    private bool mPlaySound;

    public void SetClickEvent(Action action, bool playSound)
    {
        mClickEvent = action;
        mPlaySound = playSound;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (mPlaySound)
        {
            SingletonMono<AudioManager>.Instance.PlaySound(2);
        }
        mClickEvent?.Invoke();
    }
}
