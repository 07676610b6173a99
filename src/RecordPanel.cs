/*
 * Hair-style gallery. Every Enable rewrites each HairTexts entry from PlayerPrefs, so unlocks
 * since the last opening show.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 发型图鉴: 已解锁的发型显示名称和配文
/// </summary>
public class RecordPanel : MonoEnhanced
{
    [SerializeField] private Text[] HairTexts;
    [SerializeField] private EButton CloseButton;

    public override void Init()
    {
        base.Init();
        CloseButton.SetClickEvent(Disable, false);
        Disable();
    }

    public override void Enable()
    {
        base.Enable();
        for (int i = 0; i < HairTexts.Length; i++)
        {
            // Only the value 1 counts as unlocked. Index i also indexes ConstData.HairNames and
            // HairDes, which must be at least as long as HairTexts.
            HairTexts[i].text = PlayerPrefs.GetInt("HAIR_" + i, 0) == 1 ? ConstData.HairNames[i] + "\n" + ConstData.HairDes[i] : "未解锁";
        }
    }
}
