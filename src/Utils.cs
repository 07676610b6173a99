/*
 * Instantiates a prefab under a parent, sets its local position and returns its T component, or
 * null when the copy has none.
 */
using UnityEngine;

public static class Utils
{
    //由预制体创建物体并返回其组件
    public static T CreateGameObject<T>(GameObject prefab, Transform parent, Vector3 pos) where T : Component
    {
        GameObject obj = Object.Instantiate(prefab, parent);
        obj.transform.localPosition = pos;
        return obj.GetComponent<T>();
    }
}
