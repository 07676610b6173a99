/*
 * Popup showing a hair style's name and description by index into ConstData. Init sets the static
 * Instance, wires the close button and hides the popup, so ShowHair is usable only after Init.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新发型弹窗
/// </summary>
public class NewHairDialog : MonoEnhanced
{
    [SerializeField] private Text NameText;
    [SerializeField] private Text DesText;
    [SerializeField] private GameObject NewTag;
    [SerializeField] private EButton CloseButton;

    public static NewHairDialog Instance { get; private set; }

    public override void Init()
    {
        base.Init();
        Instance = this;
        CloseButton.SetClickEvent(Disable, false);
        Disable();
    }

    public void ShowHair(int index)
    {
        NameText.text = ConstData.HairNames[index];
        DesText.text = ConstData.HairDes[index];
        //首次解锁显示"新"
        NewTag.SetActive(PlayerPrefs.GetInt("HAIR_" + index, 0) == 0);
        Enable();
    }
}
