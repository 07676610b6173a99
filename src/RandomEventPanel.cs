/*
 * Shows a random event's name and text. Closing hides the panel, adds the event's health, mental,
 * hair and money changes through GamingManager, refreshes the time display and saves.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 随机事件面板: 关闭时结算事件的数值
/// </summary>
public class RandomEventPanel : MonoEnhanced
{
    [SerializeField] private Text NameText;
    [SerializeField] private Text DescriptionText;
    [SerializeField] private EButton CloseButton;
    private EventData mData;

    public override void Init()
    {
        base.Init();
        CloseButton.SetClickEvent(OnClickClose, false);
        Disable();
    }

    /// <summary>
    /// SetData must come before a close, since OnClickClose reads mData.
    /// </summary>
    public void SetData(EventData data)
    {
        mData = data;
        NameText.text = data.EventName;
        DescriptionText.text = data.EventDescription;
        Enable();
    }

    private void OnClickClose()
    {
        Disable();
        SingletonMono<GamingManager>.Instance.UpdateHealth(mData.Health);
        SingletonMono<GamingManager>.Instance.UpdateMental(mData.Mental);
        SingletonMono<GamingManager>.Instance.UpdateHair(mData.Hair);
        SingletonMono<GamingManager>.Instance.UpdateMoney(mData.Money);
        // The display refresh and the save come after all four changes, so the save includes them.
        UIManager.Instance.UpdateTime();
        SingletonMono<GamingManager>.Instance.OnSaveGame();
    }
}
