using UnityEngine;

/// <summary>
/// Only holds the singleton base; no behaviour of its own.
/// </summary>
public class PrefabManager : SingletonMono<PrefabManager>
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
