/*
 * Starts the managers in a fixed order: each Instance read creates its singleton if needed, and
 * the scene's UIManager is set up between the game and ad managers. The save loads last, after
 * every panel exists.
 */
using UnityEngine;

/// <summary>
/// 游戏启动: 按依赖顺序启动各管理类, 初始化界面和广告, 再读取存档
/// </summary>
public class GameStart : MonoBehaviour
{
    [SerializeField] private UIManager UIManager;

    private void Start()
    {
        SingletonMono<EventManager>.Instance.Init();
        SingletonMono<DataReader>.Instance.Init();
        SingletonMono<AudioManager>.Instance.Init();
        SingletonMono<GamingManager>.Instance.Init();
        UIManager.Init();
        SingletonMono<ADManager>.Instance.Init();
        SingletonMono<GamingManager>.Instance.OnLoadGame();
    }
}
