/*
 * Settings whose three toggles persist to PlayerPrefs. Init reads the saved values, with sound and
 * music defaulting on and the notch fix off. Each change writes its key and applies the setting.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置面板: 音效、音乐和刘海屏适配
/// </summary>
public class SettingsPanel : MonoEnhanced
{
    /// <summary>
    /// Static copy of the sound setting, set in Init and on every sound toggle change.
    /// </summary>
    public static bool SOUND_ENABLE = true;
    [SerializeField] private Toggle SoundToggle;
    [SerializeField] private Toggle BgmToggle;
    [SerializeField] private Toggle NotchToggle;
    [SerializeField] private EButton CloseButton;
    [SerializeField] private GamingPanel GamingPanel;

    public override void Init()
    {
        base.Init();
        SOUND_ENABLE = PlayerPrefs.GetInt("SOUND_ENABLE", 1) == 1;
        SoundToggle.isOn = SOUND_ENABLE;
        BgmToggle.isOn = PlayerPrefs.GetInt("BGM_ENABLE", 1) == 1;
        // The notch value is stored as 1 or 0; any positive value reads as on.
        NotchToggle.isOn = PlayerPrefs.GetFloat("NOTCH_VALUE", 0) > 0;
        // The listeners are added after isOn is set, so loading saved values does not run the
        // handlers or write the keys back.
        SoundToggle.SetClickEvent(OnSoundToggle);
        BgmToggle.SetClickEvent(OnBgmToggle);
        NotchToggle.SetClickEvent(OnNotchToggle);
        CloseButton.SetClickEvent(Disable, false);
        Disable();
    }

    private void OnSoundToggle(bool v)
    {
        SOUND_ENABLE = v;
        PlayerPrefs.SetInt("SOUND_ENABLE", v ? 1 : 0);
    }

    private void OnBgmToggle(bool v)
    {
        PlayerPrefs.SetInt("BGM_ENABLE", v ? 1 : 0);
        SingletonMono<AudioManager>.Instance.SetBgmMute(v);
    }

    private void OnNotchToggle(bool v)
    {
        PlayerPrefs.SetFloat("NOTCH_VALUE", v ? 1 : 0);
        // The key is written before NotchFix is called.
        GamingPanel.NotchFix();
    }
}
