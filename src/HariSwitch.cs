/*
 * Shows one of the hair style objects and, each new morning, picks a new one from the band that
 * matches the player's TotalHair. The chosen index and band are stored in GamingManager and saved.
 * PlayerPrefs records which styles have been unlocked and how many mornings in a row the band
 * stayed the same.
 */
using DG.Tweening;
using UnityEngine;

public class HariSwitch : MonoBehaviour
{
    public static HariSwitch Instance;
    /// <summary>
    /// Set in the inspector; SwitchHairStyle reaches indices 0 to 26, and Awake reads index 5.
    /// </summary>
    [SerializeField] private GameObject[] HairStyles;
    private GameObject LastObj;
    private int LastSwitchCount;
    private void Awake()
    {
        Instance = this;
        LastObj = HairStyles[5]; //默认发型
    }
    /// <summary>
    /// 切换发型
    /// </summary>
    public void SwitchHairStyle()
    {
        LastSwitchCount = PlayerPrefs.GetInt("LAST_SWITCH", 0);
        int step = GetStep();
        if (step == GamingManager.Instance.HairStep)
        {
            LastSwitchCount += 1;
            PlayerPrefs.SetInt("LAST_SWITCH",LastSwitchCount);
            // The band must stay unchanged for three calls before a new style is drawn: counts 1
            // and 2 return early, and the third resets the counter and carries on.
            if (LastSwitchCount <= 2) //同等级连续未切换次数未满
            {
                return; 
            }
            else //解除控制
            {
                LastSwitchCount = 0;
                PlayerPrefs.SetInt("LAST_SWITCH",LastSwitchCount);
            }
        }
        else
        {
            LastSwitchCount = 0;
            PlayerPrefs.SetInt("LAST_SWITCH",LastSwitchCount);
        }
        int index;
        // Random.Range with int arguments excludes its maximum, so step 3 draws 12 to 18 and step
        // 4 draws 19 to 26.
        switch (step)
        {
            case 0:
                index = Random.Range(0, 4);
                break;
            case 1:
                index = Random.Range(4, 8);
                break;
            case 2:
                index = Random.Range(8, 12);
                break;
            case 3:
                index = Random.Range(12, 19);
                break;
            case 4:
                index = Random.Range(19, 27);
                break;
            default:
                index = Random.Range(0, 4);
                break;
        }
        LastObj?.Hide();
        LastObj = HairStyles[index]; //进入选择新发型阶段
        LastObj.Show();
        GamingManager.Instance.HairIndex = index;
        GamingManager.Instance.HairStep = step;
        GamingManager.Instance.OnSaveGame();
        // The dialog is shown on every switch, whether or not the style was already unlocked.
        int isUnlock = PlayerPrefs.GetInt("HAIR_" + index, 0);
        NewHairDialog.Instance.ShowHair(index);
        if (isUnlock == 0)
        {
            PlayerPrefs.SetInt("HAIR_" + index, 1);
        }
    }
    /// <summary>
    /// 游戏启动时显示发型
    /// </summary>
    public void ShowHair()
    {
        LastObj?.Hide();
        LastObj = HairStyles[GamingManager.Instance.HairIndex];
        LastObj.Show();
    }
    /// <summary>
    /// 通过发量设置当前发型
    /// </summary>
    /// <returns></returns>
    private int GetStep()
    {
        // TotalHair 1 to 20 is step 0, 21 to 40 is step 1, 41 to 60 is step 2, 61 to 80 is step 3
        // and above 80 is step 4; zero or below falls back to 0.
        if (GamingManager.Instance.TotalHair > 0 && GamingManager.Instance.TotalHair <= 20)
        {
            return 0; //从地中海到鸡窝
        }
        else if (GamingManager.Instance.TotalHair > 20 && GamingManager.Instance.TotalHair <= 40)
        {
            return 1; //鸡窝到啫喱背头
        }
        else if (GamingManager.Instance.TotalHair > 40 && GamingManager.Instance.TotalHair <= 60)
        {
            return 2; //背头到非主流
        }
        else if (GamingManager.Instance.TotalHair > 60 && GamingManager.Instance.TotalHair <= 80)
        {
            return 3; //非主流到日式武士
        }
        else if (GamingManager.Instance.TotalHair > 80)
        {
            return 4; //日式武士到七七碎发
        }
        return 0;
    }
}
