/*
 * Show and Hide for any component's GameObject, plus a Toggle helper that adds a value-change
 * listener; calling it again adds another listener rather than replacing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class UIBasicExtend
{
    public static void Show(this Component component)
    {
        component.gameObject.SetActive(true);
    }

    public static void Hide(this Component component)
    {
        component.gameObject.SetActive(false);
    }

    public static void SetClickEvent(this Toggle toggle, Action<bool> action)
    {
        toggle.onValueChanged.AddListener(v => action(v));
    }
}
