/*
 * Holds the player's live state and the rules that change it: stats, time of day, days left,
 * inventory and hair style. Callers change it through the Update, item and time methods, which
 * clamp values, refresh the UI and may end the run by showing an ending. OnLoadGame restores state
 * from the JSON save or calls ResetGame, and OnSaveGame writes it back. Init must run first
 * because saving reuses the SaveGameData it creates. TotalHair is derived rather than saved and is
 * recomputed after stat changes; it drives both the hair style step and the final ending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//存储玩家数据，其他管理类通过获取或设置玩家数据来间接通信
//是游戏的入口
public class GamingManager : SingletonMono<GamingManager>
{
    //存储数据，定义其修改类型
    public int Money { get; private set; }          //金钱
    public int Health { get; private set; }         //健康值                          
    public int Mental { get; private set; }         //精神值
    public int Hair { get; private set; }           //剩余头发数
    /// <summary>
    /// Derived as Hair + (int)(Health*0.3) + (int)(Mental*0.3); see UpdateTotalHair.
    /// </summary>
    public int TotalHair { get; private set; }      //总发量
    public int HairIndex { get; set; }              //当前头发下标
    public int HairStep { get; set; }               //当前发型的等级
    public int RemainingDays { get; private set; }  //剩余天数
    public int WeekDays { get; private set; }       //一周第几天
    public int Hours { get; private set; }          //时 
    public int Minutes { get; private set; }        //分
    public int LastestOptionID { get; set; }        //本次选择的选项ID
    public int ActivityStatus { get; private set; } //当前所在的场景
    public List<ItemSaveData> ItemSaveDatas { get; private set; } //物品数据
    public List<int> UnlockHairList { get; private set; }         //已解锁发型
    /// <summary>
    /// Created once in Init and refilled on every save instead of being allocated anew.
    /// </summary>
    private SaveGameData mSaveData;
    //属技数值+头发数=最多剩余总数
    public override void Init()
    {
        base.Init();
        mSaveData = new SaveGameData();
    }
    //读取存档
    public void OnLoadGame()
    {
        if (System.IO.File.Exists(ConstData.SAVE_FILE_PATH))
        {
            System.IO.StreamReader reader = new System.IO.StreamReader(ConstData.SAVE_FILE_PATH);
            string json = reader.ReadToEnd();
            reader.Close();
            SaveGameData data = JsonUtility.FromJson<SaveGameData>(json);
            Money = data.Money;                 //赋值
            Health = data.Health;
            Mental = data.Mental;
            WeekDays = data.Weekdays;
            Hair = data.Hair;
            RemainingDays = data.RemainingDays;
            Hours = data.Hours;
            Minutes = data.Minutes;
            // The lists are taken from the loaded object, so later item changes edit them in place
            // until the next save.
            ItemSaveDatas = data.Items;
            ActivityStatus = data.ActivityStatus;
            HairIndex = data.HairIndex;
            HairStep = data.HairStep;
            UnlockHairList = data.UnlockHairList;
            LastestOptionID = data.LastOption;
            // TotalHair is rebuilt from the restored stats because the save file does not store
            // it.
            TotalHair = Hair + (int)(Health * 0.3f) + (int)(Mental * 0.3f);
            // HariSwitch.ShowHair reads HairIndex, so these calls come after all the fields are
            // assigned.
            UIManager.Instance.ShowUI(ActivityStatus);
            HariSwitch.Instance.ShowHair();
        }
        else
        {
            // With no save file, the run starts from the default values.
            ResetGame(); //重置游戏
        }
    }
    //保存游戏(检查时间,退出)
    public void OnSaveGame()
    {
        mSaveData.Money = Money;
        mSaveData.Health = Health;
        mSaveData.Mental = Mental;
        mSaveData.Hair = Hair;
        mSaveData.RemainingDays = RemainingDays;
        mSaveData.Hours = Hours;
        mSaveData.Minutes = Minutes;
        mSaveData.Weekdays = WeekDays;
        mSaveData.ActivityStatus = ActivityStatus;
        mSaveData.LastOption = LastestOptionID;
        mSaveData.HairIndex = HairIndex;
        mSaveData.HairStep = HairStep;
        mSaveData.UnlockHairList = UnlockHairList;
        mSaveData.Items = ItemSaveDatas;
        // StreamWriter overwrites any existing file, so each save fully replaces the previous one.
        System.IO.StreamWriter writer = new System.IO.StreamWriter(ConstData.SAVE_FILE_PATH);
        writer.Write(JsonUtility.ToJson(mSaveData));
        writer.Close();
    }
    //退出时保存
    private void OnApplicationQuit()
    {
        OnSaveGame();
    }
    //重置游戏
    public void ResetGame()
    {
        //原始数据
        Money = 200;
        Health = 50;
        Mental = 40;
        Hair = 15;
        RemainingDays = 29;
        Hours = 8;
        Minutes = 0;
        WeekDays = 0;
        ItemSaveDatas = new List<ItemSaveData>();
        // With these defaults, TotalHair is 15 + 15 + 12 = 42, which HariSwitch.GetStep places in
        // step 2.
        TotalHair = (int)(Health * 0.3f) + (int)(Mental * 0.3f) + Hair;
        ActivityStatus = 0;
        LastestOptionID = 4009;
        HairStep = 2;
        HairIndex = 5;
        // Marks style 5, the one HariSwitch shows by default, as unlocked in PlayerPrefs; these
        // keys live outside the save file, so deleting the file below does not clear them.
        PlayerPrefs.SetInt("HAIR_5", 1);
        HariSwitch.Instance.ShowHair();
        UIManager.Instance.ShowUI(ActivityStatus);
        //删除文件
        if (System.IO.File.Exists(ConstData.SAVE_FILE_PATH))
        {
            // The save is deleted rather than rewritten, so until the next OnSaveGame a reload
            // starts over from these defaults.
            System.IO.File.Delete(ConstData.SAVE_FILE_PATH);
        }
    }
    /// <summary>
    /// 健康值改变
    /// 判断数据是否到限
    /// </summary>
    /// <param name="value"></param>
    public void UpdateHealth(int value)
    {
        Health += value;
        if (Health > 100)
        {
            Health = 100;
        }
        if (Health < 0)
        {
            Health = 0;
        }
        // At 0 the ending is certain; between 1 and 10 it fires when a roll in [0,1] is at or
        // below event 5001's Probability. For example, Health 15 with value -8 gives 7, and with
        // Probability 0.3 the ending shows on about three rolls in ten. Both ending paths return
        // before UpdateTotalHair, so TotalHair and the attribute UI are not refreshed on those
        // paths.
        if (Health <= 10)
        {
            EventData eData = EventManager.Instance.GetEventData(5001);
            if (Health == 0)
            {
                EndingData ending = EventManager.Instance.GetEndingData(6008);
                UIManager.Instance.ShowEnding(ending);
                return;
            }
            else
            {
                if (UnityEngine.Random.Range(0.0f, 1.0f) <= eData.Probability)
                {
                    EndingData ending = EventManager.Instance.GetEndingData(6008);
                    UIManager.Instance.ShowEnding(ending);
                    return;
                }
            }
        }
        UpdateTotalHair();
    }
    /// <summary>
    /// 精神值改变
    /// </summary>
    /// <param name="value"></param>
    public void UpdateMental(int value)
    {
        Mental += value;
        if (Mental > 100)
        {
            Mental = 100;
        }
        if (Mental < 0)
        {
            Mental = 0;
        }
        if (Mental <= 10)
        {
            // Same rule as UpdateHealth, with event 5002 supplying the probability and ending 6009
            // shown.
            EventData eData = EventManager.Instance.GetEventData(5002);
            if (Mental == 0)
            {
                EndingData ending = EventManager.Instance.GetEndingData(6009);
                UIManager.Instance.ShowEnding(ending);
                return;
            }
            else
            {
                if (UnityEngine.Random.Range(0.0f, 1.0f) <= eData.Probability)
                {
                    EndingData ending = EventManager.Instance.GetEndingData(6009);
                    UIManager.Instance.ShowEnding(ending);
                    return;
                }
            }
        }
        UpdateTotalHair();
    }
    /// <summary>
    /// 设置状态
    /// 0:休
    /// 1:ktv
    /// 2:放映厅
    /// 3:电竞网咖
    /// 4:商场
    /// </summary>
    /// <param name="arg0"></param>
    public void SetActivityStatus(int arg0)
    {
        ActivityStatus = arg0;
    }
    /// <summary>
    /// 使用物品时减少物品数量
    /// </summary>
    /// <param name="id"></param>
    public void OnUseItem(int id)
    {
        // Only the first matching entry is decremented, and it is removed when it reaches zero; an
        // id that is not held is ignored.
        for (int i = 0; i < ItemSaveDatas.Count; i++)
        {
            if (ItemSaveDatas[i].ItemID == id)
            {
                ItemSaveDatas[i].Count -= 1;
                if (ItemSaveDatas[i].Count == 0)
                {
                    ItemSaveDatas.RemoveAt(i);
                }
                break;
            }
        }
    }
    /// <summary>
    /// 获得物品时增加数量
    /// </summary>
    /// <param name="id"></param>
    public void OnAddItem(int id, int count = 1)
    {
        for (int i = 0; i < ItemSaveDatas.Count; i++)
        {
            if (ItemSaveDatas[i].ItemID == id)
            {
                ItemSaveDatas[i].Count += count;
                // A negative count can lower or remove an existing entry, and the return skips the
                // append; an id not yet held is appended with the count as given.
                if (ItemSaveDatas[i].Count <= 0)
                {
                    ItemSaveDatas.RemoveAt(i);
                }
                return;
            }
        }
        ItemSaveData newItem = new ItemSaveData();
        newItem.ItemID = id;
        newItem.Count = count;
        ItemSaveDatas.Add(newItem);
    }
    /// <summary>
    /// 头发改变 
    /// </summary>
    /// <param name="value"></param>
    public void UpdateHair(int value)
    {
        // Hair has no bounds here, unlike Health and Mental.
        Hair += value;
        UpdateTotalHair();
    }
    /// <summary>
    /// 金钱改变
    /// </summary>
    /// <param name="c"></param>
    public void UpdateMoney(int c)
    {
        Money += c;
        UIManager.Instance.UpdateMoney();
    }
    /// <summary>
    /// 总发量改变
    /// </summary>
    private void UpdateTotalHair()
    {
        // Each term is truncated by its cast: Health 55 gives (int)16.5 = 16.
        TotalHair = (int)(Health * 0.3f) + (int)(Mental * 0.3f) + Hair;
        UIManager.Instance.UpdateAttrs();
    }
    /// <summary>
    /// 更新选项
    /// 0普通选项
    /// 1KTV选项
    /// 2电影院选项
    /// 3网吧选项
    /// 4商城选项
    /// </summary>
    public OptionData[] GetOptions()
    {
        List<OptionData> optionList = new List<OptionData>();
        // Status 0 (rest) and any value above 4 fall through and return an empty array.
        if (ActivityStatus == 1)
        {
            // At hour 0 or 24 only the last id of the venue's array is offered, otherwise every id
            // in array order; the other venues below follow the same rule.
            if (Hours == 0 || Hours == 24)
            {
                optionList.Add(EventManager.Instance.GetOptionData(ConstData.KTV_OPTIONS[ConstData.KTV_OPTIONS.Length - 1]));
            }
            else
            {
                for (int i = 0; i < ConstData.KTV_OPTIONS.Length; i++)
                {
                    optionList.Add(EventManager.Instance.GetOptionData(ConstData.KTV_OPTIONS[i]));
                }
            }
            return optionList.ToArray();
        }
        else if (ActivityStatus == 2)
        {
            if (Hours == 0 || Hours == 24)
            {
                optionList.Add(EventManager.Instance.GetOptionData(ConstData.CINEMA_OPTIONS[ConstData.CINEMA_OPTIONS.Length - 1]));
            }
            else
            {
                for (int i = 0; i < ConstData.CINEMA_OPTIONS.Length; i++)
                {
                    optionList.Add(EventManager.Instance.GetOptionData(ConstData.CINEMA_OPTIONS[i]));
                }
            }
            return optionList.ToArray();
        }
        else if (ActivityStatus == 3)
        {
            if (Hours == 0 || Hours == 24)
            {
                optionList.Add(EventManager.Instance.GetOptionData(ConstData.GAMINGROOM_OPTIONS[ConstData.GAMINGROOM_OPTIONS.Length - 1]));
            }
            else
            {
                for (int i = 0; i < ConstData.GAMINGROOM_OPTIONS.Length; i++)
                {
                    optionList.Add(EventManager.Instance.GetOptionData(ConstData.GAMINGROOM_OPTIONS[i]));
                }
            }
            return optionList.ToArray();
        }
        else if (ActivityStatus == 4)
        {
            if (Hours == 0 || Hours == 24)
            {
                optionList.Add(EventManager.Instance.GetOptionData(ConstData.MALL_OPTIONS[ConstData.MALL_OPTIONS.Length - 1]));
            }
            else
            {
                for (int i = 0; i < ConstData.MALL_OPTIONS.Length; i++)
                {
                    optionList.Add(EventManager.Instance.GetOptionData(ConstData.MALL_OPTIONS[i]));
                }
            }
            return optionList.ToArray();
        }
        return optionList.ToArray();
    }
    /// <summary>
    /// 获取小时字符串
    /// </summary>
    /// <returns></returns>
    public string GetTimeStr()
    {
        // Hours 6 to 11 read A.M, hours 12 to 23 read P.M, and hours 0 to 5 or 24 read A.M again.
        if (Hours >= 6 && Hours < 12)
        {
            return "A.M";
        }
        if (Hours >= 12 && Hours < 24)
        {
            return "P.M";
        }
        if (Hours >= 24 || Hours < 6)
        {
            return "A.M";
        }
        return String.Empty;
    }
    /// <summary>
    /// 推进时间
    /// </summary>
    /// <param name="time"></param>
    public void AddTime(int time)
    {
        // Minutes are zeroed only when the new hour lands exactly on 12, 14, 18 or 24. Reaching 24
        // or more costs one day and sets the hour to 0 without carrying the excess, so 22 plus 4
        // gives 26 and then 0.
        Hours += time;
        if (Hours == 12 || Hours == 14 || Hours == 18 || Hours == 24)
        {
            Minutes = 0;
        }
        if (Hours >= 24)
        {
            RemainingDays -= 1;
            Hours = 0;
            WeekDays += 1;
            // WeekDays cycles through 0 to 6.
            if (WeekDays > 6)
            {
                WeekDays = 0;
            }
        }
    }
    /// <summary>
    /// 当前活动结束时推进时间至第二天上午
    /// </summary>
    public void SetToTheMorning()
    {
        ActivityStatus = 0; //休息
        Minutes = 0;
        // AddTime has already taken the day when it reached hour 24, so a day is consumed here
        // only when it has not yet rolled over.
        if (Hours == 0 || Hours == 24) //时间等于零时不改变天数
        {
            Hours = 8;
        }
        else
        {
            RemainingDays -= 1;
            Hours = 8;
        }
        UIManager.Instance.UpdateTime();
        // Holding item 3006 ends the run with ending 6003 before the day count is checked.
        foreach (ItemSaveData item in ItemSaveDatas)
        {
            if (item.ItemID == 3006 && item.Count > 0)
            {
                UIManager.Instance.ShowEnding(EventManager.Instance.GetEndingData(6003));
                return;
            }
        }
        // Days run down from 29 after a reset, so the final check happens once RemainingDays drops
        // below zero.
        if (RemainingDays < 0)
        {
            CheckEndings();
        }
        else
        {
            AudioManager.Instance.PlaySound(3);
            HariSwitch.Instance.SwitchHairStyle();
        }
    }
    /// <summary>
    /// 时间到了，根据总发量检查结局
    /// </summary>
    private void CheckEndings()
    {
        // Shows the first ending, in GetEndings order, whose inclusive range holds TotalHair; if
        // none matches, nothing is shown.
        EndingData[] endings = EventManager.Instance.GetEndings();
        foreach (EndingData ending in endings)
        {
            UnityEngine.Debug.Log(ending.EndingID);
            if (TotalHair >= ending.EndingRangeMin && TotalHair <= ending.EndingRangeMax)
            {
                UIManager.Instance.ShowEnding(ending);
                return;
            }
        }
    }
}
