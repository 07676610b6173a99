/*
 * Drives the main in-game screen. It mirrors GamingManager state (money, clock, remaining days,
 * health, mental and hair bars) and turns option clicks into game actions. A click on an option
 * selects it and shows a description tip, and a second click on the same option confirms it
 * through OnClickEnter. OnClickEnter either changes location behind a fade splash, opens a
 * sub-panel, or starts a three-second WaitingPanel animation. OnOptionClickCallback then applies
 * time, attribute and money changes, may roll a random event or an interstitial ad, and saves.
 * CurrentOption is the shared state that carries the chosen option through each of these
 * asynchronous callbacks.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// 游戏主面板
/// </summary>
public class GamingPanel : MonoEnhanced
{

    [SerializeField] private EButton AddMoneyButton;
    [SerializeField] private EButton SettingsButton;
    [SerializeField] private EButton RecordButton;
    #region Properties
    [SerializeField] private Text DaysText;
    [SerializeField] private Text WeekdayText;
    [SerializeField] private Text StatusDayText;
    [SerializeField] private Text TimePartText;
    [SerializeField] private Text MoneyText;
    [SerializeField] private Text TimeText;
    [SerializeField] private Text DescriptionText;
    [SerializeField] private Text PlaceText;

    [SerializeField] private Slider HealthSlider;
    [SerializeField] private Slider MentalSlider;
    [SerializeField] private Slider HairSlider;
    #endregion
    #region Options
    [SerializeField] private Transform OptionsParent;
    [SerializeField] private GameObject OptionButtonPrefab;
    #endregion
    #region Panels
    [SerializeField] private PhonePanel PhonePanel;
    [SerializeField] private ShopPanel ShopPanel;
    [SerializeField] private RandomEventPanel RandomEventPanel;
    [SerializeField] private WaitingPanel WaitingPanel;
    [SerializeField] private AttrChangeTip ChangeTip;
    [SerializeField] private EndingPanel EndingPanel;
    [SerializeField] private WashingPanel WashingPanel;
    [SerializeField] private RecordPanel RecordPanel;
    #endregion
    [SerializeField] private Color[] StatusColor;
    [SerializeField] private Image Main;
    [SerializeField] private Image Bg;
    [SerializeField] private Image NightScene;
    [SerializeField] private Image SplashImg;
    [SerializeField] private OptionButton[] Options;
    [SerializeField] private RectTransform ButtonsRect;
    [SerializeField] private RectTransform[] BTNsAnimParents;
    [SerializeField] private GameObject[] BTNsParents;
    [SerializeField] private Toggle[] ButtonToggles;
    [SerializeField] private GameObject TipObj;
    [SerializeField] private GameObject ButtonsParent;
    [SerializeField] private GameObject TogglesParent;
    [SerializeField] private GameObject BottomObj;
    [SerializeField] private Sprite[] SceneImgs;
    [SerializeField] private Sprite[] BgImgs;
    [SerializeField] private RoleSwitch RoleSwitch;
    /// <summary>
    /// Buttons instantiated by AnimCallback for away-from-home options; they are destroyed and
    /// rebuilt on every CreateOptions.
    /// </summary>
    private List<GameObject> OptionButtons;
    /// <summary>
    /// The option selected by the last click; OnClickEnter, the panel callbacks and
    /// OnOptionClickCallback all read it, and it is set back to null once an option has been
    /// applied.
    /// </summary>
    private OptionData CurrentOption;
    private RectTransform mRect;
    private Vector2 Offset;
    /// <summary>
    /// Index of the toggle whose button group is open, or -1 when none is; OnClickOptionFixed uses
    /// it to place the tip and to close that toggle on confirm.
    /// </summary>
    private int ToggleIndex = -1;
    /// <summary>
    /// Scales the fixed tip offsets from a 1080-wide reference to the real screen. On a 540-wide
    /// screen, Factor is 2, so 222 / Factor places the tip 111 pixels away. Screen.width is read
    /// once, in Init.
    /// </summary>
    private float Factor;
    /// <summary>
    /// Vertical divisor for tip offsets; it stays 1, so vertical offsets are used unscaled.
    /// </summary>
    private float Factor2 = 1f;


    /// <summary>
    /// Transparent black, the resting colour of the splash overlay between fades.
    /// </summary>
    private Color SplashColor;
    /// <summary>
    /// White overlay colour whose alpha UpdateTime raises in the evening to darken the scene.
    /// </summary>
    private Color NightColor;


    public override void Init()
    {
        base.Init();
        // Screen.width is read only here, so the tip offsets assume the width does not change
        // after Init.
        Factor = 1080f / Screen.width;
        // mRect must be set before NotchFix runs below, because NotchFix writes to it.
        mRect = GetComponent<RectTransform>();
        Offset = Vector2.zero;
        OptionButtons = new List<GameObject>();
        AddMoneyButton.SetClickEvent(OnClickAddMoney, false);
        SettingsButton.SetClickEvent(OnClickSettings, false);
        RecordButton.SetClickEvent(OnClickRecord, false);
        ShopPanel.Init();
        RecordPanel.Init();
        PhonePanel.Init();
        RandomEventPanel.Init();
        WaitingPanel.Init();
        ChangeTip.Init();
        EndingPanel.Init();
        WashingPanel.Init();
        // Applies the stored notch inset before the panel is first shown.
        NotchFix();
        SplashColor = new Color(0, 0, 0, 0);
        NightColor = new Color(1, 1, 1, 0);

        // The four toggles map one-to-one, by index, to BTNsParents and BTNsAnimParents; each
        // handler slides its own group.
        ButtonToggles[0].SetClickEvent(OnToggle0);
        ButtonToggles[1].SetClickEvent(OnToggle1);
        ButtonToggles[2].SetClickEvent(OnToggle2);
        ButtonToggles[3].SetClickEvent(OnToggle3);
        // The fixed home-screen buttons need the panel reference so that their clicks reach
        // OnClickOptionFixed.
        foreach (var optionButton in Options)
        {
            optionButton.SetPanel(this);
        }
    }

    /// <summary>
    /// Refreshes bars, clock and money together from GamingManager, for example after a game is
    /// loaded.
    /// </summary>
    public void InitPage()
    {
        UpdateAttrs();
        UpdateTime();
        UpdateMoney();
    }

    /// <summary>
    /// Opening plays a sound, shows group 0 and slides it to its resting position in 0.35 s.
    /// Closing slides it down by its own height and hides it only when the slide finishes.
    /// CheckToggleStatus runs at that point, so ToggleIndex keeps its value if another toggle was
    /// turned on meanwhile.
    /// </summary>
    private void OnToggle0(bool v)
    {
        TipObj.Hide();
        if (v == true)
        {
            SingletonMono<AudioManager>.Instance.PlaySound(4);
            BTNsParents[0].Show();
            BTNsAnimParents[0].DOAnchorPos(Vector2.zero, 0.35f);
            ToggleIndex = 0;
        }
        else
        {
            BTNsAnimParents[0].DOAnchorPos(new Vector2(0, -BTNsAnimParents[0].sizeDelta.y), 0.35f).OnComplete(() =>
            {
                CheckToggleStatus();
                BTNsParents[0].Hide();
            });
        }
    }
    /// <summary>
    /// Same open and close slide as OnToggle0, for group 1.
    /// </summary>
    private void OnToggle1(bool v)
    {
        TipObj.Hide();
        if (v == true)
        {
            SingletonMono<AudioManager>.Instance.PlaySound(4);
            BTNsParents[1].Show();
            BTNsAnimParents[1].DOAnchorPos(Vector2.zero, 0.35f);
            ToggleIndex = 1;
        }
        else
        {
            BTNsAnimParents[1].DOAnchorPos(new Vector2(0, -BTNsAnimParents[1].sizeDelta.y), 0.35f).OnComplete(() =>
            {
                CheckToggleStatus();
                BTNsParents[1].Hide();

            });
        }
    }
    /// <summary>
    /// Same open and close slide as OnToggle0, for group 2.
    /// </summary>
    private void OnToggle2(bool v)
    {
        TipObj.Hide();
        if (v == true)
        {
            SingletonMono<AudioManager>.Instance.PlaySound(4);
            BTNsParents[2].Show();
            BTNsAnimParents[2].DOAnchorPos(Vector2.zero, 0.35f);
            ToggleIndex = 2;
        }
        else
        {
            BTNsAnimParents[2].DOAnchorPos(new Vector2(0, -BTNsAnimParents[2].sizeDelta.y), 0.35f).OnComplete(() =>
            {
                CheckToggleStatus();
                BTNsParents[2].Hide();
            });
        }
    }
    /// <summary>
    /// Same open and close slide as OnToggle0, for group 3.
    /// </summary>
    private void OnToggle3(bool v)
    {
        TipObj.Hide();
        if (v == true)
        {
            SingletonMono<AudioManager>.Instance.PlaySound(4);
            BTNsParents[3].Show();
            BTNsAnimParents[3].DOAnchorPos(Vector2.zero, 0.35f);
            ToggleIndex = 3;
        }
        else
        {
            BTNsAnimParents[3].DOAnchorPos(new Vector2(0, -BTNsAnimParents[3].sizeDelta.y), 0.35f).OnComplete(() =>
            {
                CheckToggleStatus();
                BTNsParents[3].Hide();
            });
        }
    }
    /// <summary>
    /// Fades the overlay to opaque black in 0.5 s, runs the callback while the screen is covered,
    /// then fades back out in 0.5 s. Scene swaps are done inside the callback so that the change is
    /// never seen.
    /// </summary>
    public void ShowSplash(DG.Tweening.TweenCallback callback)
    {
        SplashImg.color = SplashColor;
        SplashImg.DOColor(Color.black, 0.5f).OnComplete(() =>
        {
            callback();
            SplashImg.DOColor(SplashColor, 0.5f);
        });
    }
    public void NotchFix()
    {
        // Moves the top edge of the panel down by 150 times the stored notch value. The default of
        // 0 leaves the layout untouched, and a value of 1 gives an offsetMax.y of -150.
        Offset.y = -150 * PlayerPrefs.GetFloat("NOTCH_VALUE", 0);
        mRect.offsetMax = Offset;
    }
    public void UpdateAttrs()
    {
        // Stats are treated as 0 to 100 and mapped to a 0 to 1 slider value.
        HairSlider.value = SingletonMono<GamingManager>.Instance.TotalHair / 100.0f;
        HealthSlider.value = SingletonMono<GamingManager>.Instance.Health / 100.0f;
        MentalSlider.value = SingletonMono<GamingManager>.Instance.Mental / 100.0f;
        // Each bar picks a colour by band: at or above 0.75 it uses StatusColor[0], below 0.3 it
        // uses StatusColor[2], and anything in between uses StatusColor[1]. For example, Health 50
        // gives 0.5 and StatusColor[1].
        if (HairSlider.value >= 0.75f)
        {
            HairSlider.fillRect.GetComponent<Image>().color = StatusColor[0];
        }
        else if (HairSlider.value < 0.75f)
        {
            if (HairSlider.value < 0.3f)
            {
                HairSlider.fillRect.GetComponent<Image>().color = StatusColor[2];
            }
            else
            {
                HairSlider.fillRect.GetComponent<Image>().color = StatusColor[1];
            }
        }
        if (HealthSlider.value >= 0.75f)
        {
            HealthSlider.fillRect.GetComponent<Image>().color = StatusColor[0];

        }
        else if (HealthSlider.value < 0.75f)
        {
            if (HealthSlider.value < 0.3f)
            {
                HealthSlider.fillRect.GetComponent<Image>().color = StatusColor[2];
            }
            else
            {
                HealthSlider.fillRect.GetComponent<Image>().color = StatusColor[1];
            }
        }
        if (MentalSlider.value >= 0.75f)
        {
            MentalSlider.fillRect.GetComponent<Image>().color = StatusColor[0];
        }
        else if (MentalSlider.value < 0.75f)
        {
            if (MentalSlider.value < 0.3f)
            {
                MentalSlider.fillRect.GetComponent<Image>().color = StatusColor[2];
            }
            else
            {
                MentalSlider.fillRect.GetComponent<Image>().color = StatusColor[1];
            }
        }
    }
    public void UpdateMoney()
    {
        MoneyText.text = SingletonMono<GamingManager>.Instance.Money.ToString();
    }
    public void UpdateTime()
    {
        TimePartText.text = SingletonMono<GamingManager>.Instance.GetTimeStr();
        // Zero-padded clock, so 9 hours and 5 minutes shows as 09:05.
        TimeText.text = SingletonMono<GamingManager>.Instance.Hours.ToString("00") + ":" + SingletonMono<GamingManager>.Instance.Minutes.ToString("00");
        DaysText.text = "剩余" + SingletonMono<GamingManager>.Instance.RemainingDays + "天";
        // After 16:00 the night overlay alpha is Hours/20: 17 gives 0.85, 18 gives 0.9, and 20 or
        // later reaches 1. From 8 to 16 it is cleared. Hours 0 to 7 leave the previous alpha in
        // place.
        if (SingletonMono<GamingManager>.Instance.Hours > 16)
        {
            NightColor.a = SingletonMono<GamingManager>.Instance.Hours / 20f;
            NightScene.color = NightColor;
        }
        else if (SingletonMono<GamingManager>.Instance.Hours >= 8)
        {
            NightColor.a = 0f;
            NightScene.color = NightColor;
        }
    }
    /// <summary>
    /// Rebuilds the view each time the panel becomes active: the place label from ActivityStatus,
    /// the button mode, the settings button, the night overlay and the music.
    /// </summary>
    private void OnEnable()
    {
        switch (SingletonMono<GamingManager>.Instance.ActivityStatus)
        {
            case 0:
                PlaceText.text = "家";
                break;
            case 1:
                PlaceText.text = "KTV";
                break;
            case 2:
                PlaceText.text = "电影院";
                break;
            case 3:
                PlaceText.text = "游戏厅";
                break;
            case 4:
                PlaceText.text = "商场";
                break;
        }
        // Away from home, the dynamic option buttons are shown and the night overlay is hidden. At
        // home (status 0), the toggle menu and settings are used instead.
        if (SingletonMono<GamingManager>.Instance.ActivityStatus != 0)
        {
            SwitchButtons(1);
            SettingsButton.Hide();
            NightScene.Hide();
            SingletonMono<AudioManager>.Instance.PlayBGM(2, true);
        }
        else
        {
            NightScene.Show();
            SwitchButtons(0);
            SettingsButton.Show();
            SingletonMono<AudioManager>.Instance?.PlayBGM(1, true);
        }
        // At midnight the overlay is forced to fully opaque white, whatever alpha UpdateTime last
        // set.
        if (SingletonMono<GamingManager>.Instance.Hours == 0)
        {
            NightScene.color = Color.white;
        }
        // Restores the character pose that matches the last chosen option.
        RoleSwitch.SwitchID(SingletonMono<GamingManager>.Instance.LastestOptionID);
    }
    /// <summary>
    /// Resets ToggleIndex only when all four toggles are off.
    /// </summary>
    private void CheckToggleStatus()
    {
        if (ButtonToggles[0].isOn == false && ButtonToggles[1].isOn == false && ButtonToggles[2].isOn == false && ButtonToggles[3].isOn == false)
            ToggleIndex = -1;
    }
    /// <summary>
    /// 设置界面
    /// </summary>
    private void OnClickSettings()
    {
        UIManager.Instance.ShowSettingsPanel();
    }
    /// <summary>
    /// 确定操作
    /// </summary>
    private void OnClickEnter()
    {
        // Records the chosen option as the latest one; RoleSwitch and OnEnable read this back
        // later.
        SingletonMono<GamingManager>.Instance.LastestOptionID = CurrentOption.OptionID;
        if (CurrentOption != null)
        {
            // The four home-return IDs switch back to the home state under the splash. Status 0,
            // home UI, toggle menu, sound, save and home music are all set inside the callback so
            // they happen while the screen is dark.
            if (CurrentOption.OptionID == 4009 || CurrentOption.OptionID == 40091 || CurrentOption.OptionID == 40092 || CurrentOption.OptionID == 40093)
            {
                SettingsButton.Show();
                ShowSplash(() =>
                {
                    NightScene.Show();
                    SingletonMono<GamingManager>.Instance.SetActivityStatus(0);
                    UIManager.Instance.ShowUI(0);
                    SwitchButtons(0);
                    PlaceText.text = "家";
                    SingletonMono<AudioManager>.Instance.PlaySound(0);
                    SingletonMono<GamingManager>.Instance.OnSaveGame();
                    SingletonMono<AudioManager>.Instance.PlayBGM(1, true);
                    RoleSwitch.SwitchID(CurrentOption.OptionID);
                    // Arriving home at midnight chains straight into option 4011 by calling
                    // OnClickEnter again with that option.
                    if (SingletonMono<GamingManager>.Instance.Hours == 0)
                    {
                        UIManager.Instance.ShowMessage("太晚了，乖乖睡觉吧。", () =>
                        {
                            CurrentOption = SingletonMono<EventManager>.Instance.GetOptionData(4011);
                            OnClickEnter();
                        });
                    }
                });
                // Option IDs 4009, 40091, 40092 and 40093 are set again here, after the splash has
                // only started. The callback above runs later, when the fade-in completes.
                SingletonMono<GamingManager>.Instance.LastestOptionID = CurrentOption.OptionID;
            }

            else if (SingletonMono<GamingManager>.Instance.Hours == 0 && CurrentOption.OptionID != 4011)
            {
                UIManager.Instance.ShowMessage("太晚了，乖乖睡觉吧。", () =>
                {
                    CurrentOption = SingletonMono<EventManager>.Instance.GetOptionData(4011);
                    OnClickEnter();
                });
            }
            else
            {
                // Option 4011 plays the effect and lets GamingManager.SetToTheMorning advance the
                // clock. CurrentOption is cleared here because no WaitingPanel step follows.
                if (CurrentOption.OptionID == 4011)
                {
                    EffectPanel.Instance.ShowEffect(SingletonMono<GamingManager>.Instance.SetToTheMorning);
                    RoleSwitch.SwitchID(CurrentOption.OptionID);
                    CurrentOption = null;
                }
                else if (CurrentOption.OptionID == 4014)
                {
                    // Options 4014, 4019 and 4013 open their own panels. Each panel calls back
                    // into a method that starts the usual WaitingPanel step.
                    PhonePanel.OnActive(PhoneCallback);
                }
                else if (CurrentOption.OptionID == 4019)
                {
                    ShopPanel.OnActive(ShopCallback);
                }
                else if (CurrentOption.OptionID == 4013)
                {
                    WashingPanel.OnActive(WashCallback);
                }
                else if (CurrentOption.OptionID == 4010)
                {
                    // Option 4010 is refused after 14:00, and nothing else changes. Otherwise the
                    // scene swaps to index 1 of SceneImgs and BgImgs with the bottom bar hidden.
                    // OnOptionClickCallback swaps it back to index 0 afterwards.
                    if (SingletonMono<GamingManager>.Instance.Hours > 14)
                    {
                        UIManager.Instance.ShowMessage("太晚了，已经无法去打工了。");
                        return;
                    }
                    NightScene.Hide();
                    ShowSplash(() =>
                    {
                        //切换场景
                        BottomObj.Hide();
                        Main.sprite = SceneImgs[1];
                        Bg.sprite = BgImgs[1];
                        RoleSwitch.SwitchID(CurrentOption.OptionID);
                        WaitingPanel.SetAnim(CurrentOption.OptionID, CurrentOption.ConfirmText, 3.0f, OnOptionClickCallback);
                    });
                }
                else
                {
                    RoleSwitch.SwitchID(CurrentOption.OptionID);
                    // Options 4005 to 4008 move to a location: 4005 uses status 4, 4006 uses 3,
                    // 4007 uses 2 and 4008 uses 1. Each hides settings and the night overlay, then
                    // sets status, UI, button mode, label and music under the splash.
                    if (CurrentOption.OptionID == 4005)
                    {
                        SettingsButton.Hide();
                        NightScene.Hide();
                        ShowSplash(() =>
                        {
                            SingletonMono<GamingManager>.Instance.SetActivityStatus(4);
                            UIManager.Instance.ShowUI(4);//商场地点
                            SwitchButtons(1);
                            PlaceText.text = "商场";
                            SingletonMono<AudioManager>.Instance.PlaySound(0);
                            SingletonMono<AudioManager>.Instance.PlayBGM(2, true);
                        });
                    }
                    else if (CurrentOption.OptionID == 4006)
                    {
                        SettingsButton.Hide();
                        NightScene.Hide();
                        ShowSplash(() =>
                        {
                            SingletonMono<GamingManager>.Instance.SetActivityStatus(3);
                            UIManager.Instance.ShowUI(3);//游戏厅

                            SwitchButtons(1);
                            PlaceText.text = "游戏厅";
                            SingletonMono<AudioManager>.Instance.PlaySound(0);
                            SingletonMono<AudioManager>.Instance.PlayBGM(2, true);
                        });
                    }
                    else if (CurrentOption.OptionID == 4007)
                    {
                        SettingsButton.Hide();
                        NightScene.Hide();
                        ShowSplash(() =>
                        {
                            SingletonMono<GamingManager>.Instance.SetActivityStatus(2);
                            UIManager.Instance.ShowUI(2);//电影院
                            SwitchButtons(1);
                            PlaceText.text = "电影院";
                            SingletonMono<AudioManager>.Instance.PlaySound(0);
                            SingletonMono<AudioManager>.Instance.PlayBGM(2, true);
                        });
                    }
                    else if (CurrentOption.OptionID == 4008)
                    {
                        SettingsButton.Hide();
                        NightScene.Hide();
                        ShowSplash(() =>
                        {
                            SingletonMono<GamingManager>.Instance.SetActivityStatus(1);
                            UIManager.Instance.ShowUI(1);//KTV
                            SwitchButtons(1);
                            PlaceText.text = "KTV";
                            SingletonMono<AudioManager>.Instance.PlaySound(0);
                            SingletonMono<AudioManager>.Instance.PlayBGM(2, true);
                        });
                    }
                    else
                    {
                        // A costing option is refused when the player holds less than its cost.
                        // For example, Money -200 with 150 in hand shows the message, resets the
                        // pose to 0 and returns. With exactly 200, the option goes ahead.
                        if (CurrentOption.Money < 0 && SingletonMono<GamingManager>.Instance.Money < Mathf.Abs(CurrentOption.Money))
                        {
                            UIManager.Instance.ShowMessage("钱都没有!还敢出来玩");
                            RoleSwitch.SwitchID(0);
                            return;
                        }
                        // Plays the three-second waiting animation for the option and then calls
                        // OnOptionClickCallback to apply its effects.
                        WaitingPanel.SetAnim(CurrentOption.OptionID, CurrentOption.ConfirmText, 3.0f, OnOptionClickCallback);
                    }
                }
            }

        }
    }
    /// <summary>
    /// Called by PhonePanel when it finishes; starts the waiting step for the phone option and then
    /// closes the phone panel.
    /// </summary>
    private void PhoneCallback()
    {
        WaitingPanel.SetAnim(CurrentOption.OptionID, CurrentOption.ConfirmText, 3.0f, OnOptionClickCallback);
        PhonePanel.Disable();
    }
    private void OnClickRecord()
    {
        RecordPanel.Enable();
    }
    /// <summary>
    /// Called by WashingPanel when it finishes; starts the waiting step for the washing option.
    /// </summary>
    private void WashCallback()
    {
        WaitingPanel.SetAnim(CurrentOption.OptionID, CurrentOption.ConfirmText, 3.0f, OnOptionClickCallback);
    }
    /// <summary>
    /// Adds 1000 money through GamingManager and shows a thank-you message.
    /// </summary>
    private void OnClickAddMoney()
    {
        SingletonMono<GamingManager>.Instance.UpdateMoney(1000);
        UIManager.Instance.ShowMessage("感谢您的支持!获得1000金钱!");
    }
    /// <summary>
    /// Same effect as OnClickAddMoney: adds 1000 money and shows the same message.
    /// </summary>
    private void AdCallback()
    {
        SingletonMono<GamingManager>.Instance.UpdateMoney(1000);
        UIManager.Instance.ShowMessage("感谢您的支持!获得1000金钱!");
    }
    /// <summary>
    /// 创建操作按钮
    /// </summary>
    private void CreateOptions()
    {
        // Slides the option area down to y -125 over 0.5 s. The old buttons are replaced only once
        // the area is out of view.
        ButtonsRect.DOAnchorPos(new Vector2(0, -125), 0.5f).OnComplete(AnimCallback);
    }
    private void AnimCallback()
    {
        // Old buttons are destroyed first, so at home the dynamic area is left empty, since home
        // uses the fixed toggle buttons.
        BasicExtend.DeleteAll(OptionButtons);
        if (SingletonMono<GamingManager>.Instance.ActivityStatus == 0)
        {
            return;
        }
        // One button per option from GamingManager, each given its index, then the area slides
        // back to y 0 over 0.5 s.
        OptionData[] datas = SingletonMono<GamingManager>.Instance.GetOptions();
        for (int i = 0; i < datas.Length; i++)
        {
            OptionButton button = Utils.CreateGameObject<OptionButton>(OptionButtonPrefab, OptionsParent, Vector3.zero);
            OptionButtons.Add(button.gameObject);
            button.SetData(datas[i], this, i, true);
        }
        ButtonsRect.DOAnchorPos(Vector2.zero, 0.5f);
    }
    /// <summary>
    /// 操作详细点击
    /// </summary>
    /// <param name="data"></param>
    public void OnClickOption(OptionData data, RectTransform rect, int posId)
    {
        // The first click on an option selects it and shows its tip. A click on the option that is
        // already current confirms it via OnClickEnter and hides the tip.
        if (CurrentOption == null || CurrentOption != data)
        {
            CurrentOption = data;
        }
        else if (CurrentOption.OptionID == data.OptionID)
        {
            TipObj.Hide();
            OnClickEnter();
            return;
        }
        TipObj.Show();
        // Positions 0 and 1 place the tip to the right and above the button, and other positions
        // place it to the left and above. At 1080 width, the offsets are (+222, +100) and (-222,
        // +100).
        if (posId < 2)
        {
            TipObj.GetComponent<RectTransform>().position = rect.position + new Vector3(222 / Factor, 100 / Factor2);
        }
        else
        {
            TipObj.GetComponent<RectTransform>().position = rect.position - new Vector3(222 / Factor, -100 / Factor2);
        }
        // Uses the single description when there is only one; otherwise picks one at random, so
        // repeat clicks can show different text.
        DescriptionText.text = CurrentOption.Descriptions.Count == 1 ? CurrentOption.Descriptions[0] : CurrentOption.Descriptions[Random.Range(0, CurrentOption.Descriptions.Count)];
        // Adds a smaller line with the hour cost, except for options 4002 and 4003. A money line
        // follows, labelled as a gain or a cost, with the absolute amount.
        if (CurrentOption.TimeConsume != 0 && data.OptionID != 4002 && data.OptionID != 4003)
            DescriptionText.text += "\n<size=34>(时间消耗:" + CurrentOption.TimeConsume + "小时)</size>";
        if (CurrentOption.Money != 0)
            DescriptionText.text += (CurrentOption.Money > 0 ? "\n<size=34>(金币增加:" : "\n<size=34>(金币消耗:") + Mathf.Abs(CurrentOption.Money) + ")</size>";
    }
    /// <summary>
    /// Variant of OnClickOption for the fixed home buttons inside the toggle groups. On confirm, it
    /// also switches the open toggle off, which triggers that group's slide-out.
    /// </summary>
    public void OnClickOptionFixed(OptionData data, RectTransform rect)
    {
        if (CurrentOption == null || CurrentOption != data)
        {
            CurrentOption = data;
        }
        else if (CurrentOption.OptionID == data.OptionID)
        {
            TipObj.Hide();
            ButtonToggles[ToggleIndex].isOn = false;
            OnClickEnter();
            return;
        }
        DescriptionText.text = CurrentOption.Descriptions.Count == 1 ? CurrentOption.Descriptions[0] : CurrentOption.Descriptions[Random.Range(0, CurrentOption.Descriptions.Count)];
        if (CurrentOption.TimeConsume != 0 && data.OptionID != 4002 && data.OptionID != 4003)
            DescriptionText.text += "\n<size=34>(时间消耗:" + CurrentOption.TimeConsume + "小时)</size>";
        if (CurrentOption.Money != 0)
            DescriptionText.text += (CurrentOption.Money > 0 ? "\n<size=34>(金币增加:" : "\n<size=34>(金币消耗:") + Mathf.Abs(CurrentOption.Money) + ")</size>";
        TipObj.Show();
        // Tips for toggle groups 0 and 1 go to the right and below, and tips for groups 2 and 3 go
        // to the left and below. At 1080 width, the offsets are (+322, -60) and (-322, -60). If no
        // group is open, the tip keeps its last position.
        if (ToggleIndex != -1)
        {
            if (ToggleIndex < 2)
            {
                TipObj.GetComponent<RectTransform>().position = rect.position + new Vector3(322 / Factor, -60 / Factor2);
            }
            else
            {
                TipObj.GetComponent<RectTransform>().position = rect.position - new Vector3(322 / Factor, 60 / Factor2);
            }
        }
    }
    /// <summary>
    /// Called by ShopPanel when it finishes; starts the waiting step for the shop option.
    /// </summary>
    private void ShopCallback()
    {
        WaitingPanel.SetAnim(CurrentOption.OptionID, CurrentOption.ConfirmText, 3.0f, OnOptionClickCallback);
    }
    /// <summary>
    /// 选项主内容
    /// </summary>
    private void OnOptionClickCallback()
    {
        // Nothing is applied here for option 4011; OnClickEnter hands it to the morning effect.
        if (CurrentOption.OptionID == 4011)
        {
            return;
        }
        // After work, the home scene, pose 4009, bottom bar and night overlay are restored under a
        // splash, and the game is saved.
        if (CurrentOption.OptionID == 4010)
        {
            ShowSplash(() =>
            {
                RoleSwitch.SwitchID(4009);
                SingletonMono<GamingManager>.Instance.LastestOptionID = 4009;
                NightScene.Show();
                BottomObj.Show();
                Main.sprite = SceneImgs[0];
                Bg.sprite = BgImgs[0];
                SingletonMono<GamingManager>.Instance.OnSaveGame();
            });
        }
        // Time is added before the attribute changes, so the UpdateTime call further down shows
        // the new clock.
        if (CurrentOption.TimeConsume > 0)
            SingletonMono<GamingManager>.Instance.AddTime(CurrentOption.TimeConsume);
        // Option 4004 returns to status 0 and rebuilds the dynamic buttons; AnimCallback then
        // leaves them empty because the player is home.
        if (CurrentOption.OptionID == 4004)
        {
            SingletonMono<GamingManager>.Instance.SetActivityStatus(0);
            CreateOptions();
        }
        else if (CurrentOption.OptionID == 4009)//家
        {
            SingletonMono<GamingManager>.Instance.SetActivityStatus(0);
            PlaceText.text = "家里";
            ShowSplash(() =>
            {
                CreateOptions();
                UIManager.Instance.ShowUI(0);
            });
        }
        // On about one confirm in five, when an interstitial is loaded, that ad is shown.
        if (Random.Range(0.0f, 1.0f) <= 0.2f && ADManager.InterstitialADLoaded)
        {
            SingletonMono<ADManager>.Instance.CallInterstitialAD();//插屏广告
        }
        // Builds a short arrow summary for health, mental and money changes; hair changes are
        // applied but not listed.
        string msg = "";
        if (CurrentOption.Health != 0)
        {
            msg += "体质" + (CurrentOption.Health > 0 ? "↑" : "↓");
        }
        if (CurrentOption.Mental != 0)
        {
            msg += "心理" + (CurrentOption.Mental > 0 ? "↑" : "↓");
        }
        if (CurrentOption.Money != 0)
        {
            msg += "金钱" + (CurrentOption.Money > 0 ? "↑" : "↓");
        }
        // If the option has events, one is picked at random and fires with its own Probability.
        // When it fires, RandomEventPanel takes over and this option's attribute and money changes
        // are not applied here. When it does not fire, they are applied as in the no-event branch
        // below.
        if (CurrentOption.EventsID.Count > 0)
        {
            EventData data = null;
            List<EventData> eventDatas = new List<EventData>();
            for (int i = 0; i < CurrentOption.EventsID.Count; i++)
            {
                eventDatas.Add(SingletonMono<EventManager>.Instance.GetEventData(CurrentOption.EventsID[i]));
            }
            if (eventDatas.Count == 1)
            {
                data = eventDatas[0];
            }
            else
            {
                data = eventDatas[Random.Range(0, eventDatas.Count)];
            }
            if (Random.Range(0.0f, 1.0f) <= data.Probability)
            {
                RandomEventPanel.SetData(data);
            }
            else
            {
                if (msg.Length > 1)
                    AttrChangeTip.Instance.SetMsg(msg, 1.5f);
                SingletonMono<GamingManager>.Instance.UpdateHealth(CurrentOption.Health);
                SingletonMono<GamingManager>.Instance.UpdateMental(CurrentOption.Mental);
                SingletonMono<GamingManager>.Instance.UpdateHair(CurrentOption.Hair);
                SingletonMono<GamingManager>.Instance.UpdateMoney(CurrentOption.Money);
                UpdateAttrs();
                UpdateTime();
                UpdateMoney();
            }
        }
        else
        {
            if (msg.Length > 1)
                AttrChangeTip.Instance.SetMsg(msg, 1.5f);
            SingletonMono<GamingManager>.Instance.UpdateHealth(CurrentOption.Health);
            SingletonMono<GamingManager>.Instance.UpdateMental(CurrentOption.Mental);
            SingletonMono<GamingManager>.Instance.UpdateHair(CurrentOption.Hair);
            SingletonMono<GamingManager>.Instance.UpdateMoney(CurrentOption.Money);
            UpdateAttrs();
            UpdateTime();
            UpdateMoney();
        }
        // At hour 0 or 24 away from home, the option list is rebuilt; at home it is left alone.
        if (SingletonMono<GamingManager>.Instance.Hours == 0 || SingletonMono<GamingManager>.Instance.Hours == 24)
        {
            if (SingletonMono<GamingManager>.Instance.ActivityStatus != 0)
            {
                CreateOptions();
            }
        }
        // Clearing the selection means the next click on any option only selects it again rather
        // than confirming. The state is then saved.
        CurrentOption = null;
        DescriptionText.text = string.Empty;
        SingletonMono<GamingManager>.Instance.OnSaveGame();
    }

    public void ShowEnding(EndingData data)
    {
        EndingPanel.ShowEnding(data);
    }
    /// <summary>
    /// Type 0 shows the home toggle menu, and any other value shows the dynamic option buttons.
    /// Either way, the dynamic list is rebuilt.
    /// </summary>
    private void SwitchButtons(int type)
    {
        if (type == 0)
        {
            ButtonsParent.Hide();
            TogglesParent.Show();
        }
        else
        {
            ButtonsParent.Show();
            TogglesParent.Hide();
        }
        CreateOptions();
    }
}
