/*
 * Central UI entry point. Init sets the static Instance, initialises the main, settings and
 * new-hair panels, wires the message button and hides the message box. The remaining methods
 * forward to GamingPanel or SettingsPanel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面管理: 主面板、设置面板、新发型弹窗和消息框
/// </summary>
public class UIManager : MonoEnhanced
{
    [SerializeField] private GamingPanel GamingPanel;
    [SerializeField] private SettingsPanel SettingsPanel;
    [SerializeField] private NewHairDialog NewHairDialog;
    [SerializeField] private GameObject MessageBox;
    [SerializeField] private Text MessageText;
    [SerializeField] private EButton MessageButton;
    private Action mMessageCallback;

    public static UIManager Instance { get; private set; }

    public override void Init()
    {
        base.Init();
        // Instance is set before the child panels' Init, so any of them can already reach it then.
        Instance = this;
        GamingPanel.Init();
        SettingsPanel.Init();
        NewHairDialog.Init();
        MessageButton.SetClickEvent(OnClickMessage, false);
        MessageBox.Hide();
    }

    /// <summary>
    /// 切换界面: 关闭主面板, 之后由ShowUI按新的状态重新打开
    /// </summary>
    public void SwitchUI(int index)
    {
        GamingPanel.Disable();
    }

    /// <summary>
    /// 显示主面板: 打开时按GamingManager的状态恢复地点、按钮和音乐, 再刷新数值、时间和金钱
    /// </summary>
    public void ShowUI(int status)
    {
        GamingPanel.Enable();
        // The panel is enabled before InitPage rebuilds its page.
        GamingPanel.InitPage();
    }

    public void ShowEnding(EndingData data)
    {
        GamingPanel.ShowEnding(data);
    }

    public void UpdateMoney()
    {
        GamingPanel.UpdateMoney();
    }

    public void UpdateAttrs()
    {
        GamingPanel.UpdateAttrs();
    }

    public void UpdateTime()
    {
        GamingPanel.UpdateTime();
    }

    public void ShowSettingsPanel()
    {
        SettingsPanel.Enable();
    }

    //显示消息, 点击确定后关闭并执行回调
    public void ShowMessage(string text, Action callback = null)
    {
        MessageText.text = text;
        // A second ShowMessage before the first is confirmed replaces the pending callback, so the
        // earlier one never runs.
        mMessageCallback = callback;
        MessageBox.Show();
    }

    private void OnClickMessage()
    {
        // The box is hidden and the callback cleared before it runs. If the callback calls
        // ShowMessage again, the new box stays open and its new callback is kept.
        MessageBox.Hide();
        Action callback = mMessageCallback;
        mMessageCallback = null;
        callback?.Invoke();
    }
}
