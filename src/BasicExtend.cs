/*
 * Helpers for showing and hiding GameObjects, destroying and emptying a list of objects, and
 * running an action once after a delay through a coroutine on a given MonoBehaviour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class BasicExtend
{
    public static void Show(this GameObject obj)
    {
        obj.SetActive(true);
    }

    public static void Hide(this GameObject obj)
    {
        obj.SetActive(false);
    }

    //销毁列表中的物体并清空列表
    public static void DeleteAll(List<GameObject> objs)
    {
        foreach (GameObject obj in objs)
        {
            UnityEngine.Object.Destroy(obj);
        }
        objs.Clear();
    }

    //延时执行
    public static Coroutine StartCoroutineDelay(this MonoBehaviour mono, float time, Action action)
    {
        return mono.StartCoroutine(Delay(time, action));
    }

    /// <summary>
    /// The wait runs on the caller's coroutine, so deactivating or destroying that object before
    /// the time is up means the action never runs.
    /// </summary>
    private static IEnumerator Delay(float time, Action action)
    {
        yield return new WaitForSeconds(time);
        action();
    }
}
