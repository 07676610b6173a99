/*
 * Holds the data shapes for the save file and the loaded tables, plus shared constants and
 * lookups. DataReader fills ItemDatas and EndingContentDatas from text assets at the paths below.
 * GamingManager copies its state into SaveGameData to save it as JSON and copies it back on load.
 * The lookups walk those static lists, so DataReader.Init must have run first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 保存游戏数据Model
/// </summary>
[System.Serializable]
public class SaveGameData
{
    /// <summary>
    /// Fields are public so JsonUtility serializes them; GamingManager copies them to and from its
    /// own properties one by one.
    /// </summary>
    public int Money;
    public int Health;
    public int Mental;
    public int Hair;
    public int RemainingDays;
    public int Weekdays;
    public int Hours;
    public int Minutes;
    public int ActivityStatus;
    public int HairIndex;
    public int HairStep;
    public int LastOption;
    public List<int> UnlockHairList;
    public List<ItemSaveData> Items;

    /// <summary>
    /// Both lists start empty so code adding to a fresh instance need not null-check them.
    /// </summary>
    public SaveGameData()
    {
        Items = new List<ItemSaveData>();
        UnlockHairList = new List<int>();
    }
}
//物品保存的数据
[System.Serializable]
public class ItemSaveData
{
    public int ItemID;
    public int Count;
}

/// <summary>
/// 事件Data
/// </summary>
public class EventData
{
    public int EventID;         //ID        
    public string EventName;    //事件名称
    /// <summary>
    /// Compared against Random.Range(0,1) in GamingManager: a roll at or below it fires, so 0.25
    /// fires on about one roll in four.
    /// </summary>
    public float Probability;   //触发概率
    public string EventImg;     //事件图
    public string EventDescription; //备注
    public int Health;          //健康值造成影响
    public int Mental;          //精神值
    public int Hair;            //头发变动
    public int Money;           //金钱
}

/// <summary>
/// 物品Data
/// </summary>
public class ItemData
{
    public int ItemID;              //编号
    public string ItemName;         //名称
    public int Type;                //道具类型
    public string SpriteName;       //图片名称
    public string ItemDescription;  //数据描述
    public int Health;              //健康值
    public int Mental;              //精神值
    public int Hair;                //头发变化
    public int Price;               //售价
}
/// <summary>
/// 选项Data
/// </summary>
[System.Serializable]
public class OptionData
{
    public int OptionID;            //选项ID
    public string SpriteName;       //图片名称
    public string OptionName;       //选项名称
    public string ConfirmText;      //确定按钮显示文本
    public int TimeConsume;         //消耗时间
    public int Health;              //健康值的抽象变化
    public int Mental;              //精神值
    public int Hair;                //头发数变化
    public int Money;               //金钱变化
    public List<string> Descriptions; //描述性文字
    /// <summary>
    /// Parsed by DataReader from a '|'-separated column; left empty when that column has at most
    /// one character.
    /// </summary>
    public List<int> EventsID;      //可能触发的事件
    public OptionData()
    {
        Descriptions = new List<string>();
        EventsID = new List<int>();
    }
}

/// <summary>
/// 结局Data
/// </summary>
public class EndingData
{
    public int EndingID;
    public string EndingName;
    /// <summary>
    /// Both bounds are inclusive: CheckEndings picks an ending when EndingRangeMin &lt;= TotalHair
    /// &lt;= EndingRangeMax.
    /// </summary>
    public int EndingRangeMin;
    public int EndingRangeMax;
}
/// <summary>
/// 结局描述Data
/// </summary>
public class EndingContentData
{
    public int EndingID;
    public List<string> Contents;

    public EndingContentData()
    {
        Contents = new List<string>();
    }
}
public static class ConstData
{
    public const string EVENT_DATA_PATH = "Data/Event";     //事件数据存储
    public const string OPTION_DATA_PATH = "Data/Option";   //选项数据存储
    public const string ITEM_DATA_PATH = "Data/Item";       //物品数据存储
    public const string ENDING_DATA_PATH = "Data/Ending";   //结局数据存储
    public const string ENDING_CONTENT_PATH = "Data/EndingContent"; //结局描述存储
    public const string ICON_IMAGE_PATH = "Images/Items/";   //物品图标实际存储位置
    /// <summary>
    /// Built once, when the class is first used, under Unity's persistent data folder;
    /// GamingManager reads, writes and deletes this one file.
    /// </summary>
    public static readonly string SAVE_FILE_PATH = Application.persistentDataPath + "/" + "Save.data";
    /// <summary>
    /// Null until DataReader.OnLoadItemsData assigns it.
    /// </summary>
    public static List<ItemData> ItemDatas;         //全部道具
    public static List<EndingContentData> EndingContentDatas; //全部结果内容
    //各结局名称
    public static readonly string[] EndingTitles = new string[]{
        "《人民英雄》","《抱得美人归》","《平平凡凡》","《无情妖风》","《河童演员》","《祸不单行》","《假发相亲》","《过劳猝死》","《抑郁自闭》"};
    //各发型名称
    public static readonly string[] HairNames = new string[]{
        "天际脑门","镰月弯刀","糖炒板栗","本末倒置","水怪河童","M字圆寸","杂乱鸡窝","哪吒闹海","三七碎发","韩国欧巴","平齐碎发","啫喱背头","萌萌蘑菇","左斜刘海",
        "老老实实","商务标配","稍微俏皮","流星花园","硬汉张飞","日本武士","长发背头","非主流时代","不修边幅","漫画美男子","蓬蓬松松","古风美男子","悟空"
    };
    //各发型配文
    public static readonly string[] HairDes = new string[]{
        "就如同开阔的非洲大草原般，一览无遗。","一轮明月试图掩盖光秃秃的脑门。","让人产生幻觉的发型，不争气的流下了哈喇子。","天赋点错了，头发长错地方了。",
        "听说只要头顶一直有水源，河童精力就无限，","M字越大，人越富有。","像极了通宵了还要早起的你。","哪吒留这发型去闹海，你留这发型闹心。",
        "看似零零散散的杂毛，其实是刻意的造型。","发型学的是有模有样的，但可惜了长了这张脸。","最普通不过的发型，绝大部分人都曾经留过。","要达到这个发型效果，起码要消耗一整瓶啫喱水。",
        "可可爱爱萌萌蠢蠢，让人忍不住捏捏脸蛋。","简单中带点个性，平凡中带点灿烂。","简单到不能再简单的造型，斜刘海是我最后的底线。","成熟稳重的商务型男发型。","简单中带点小俏皮，细节满满。",
        "总觉得F4里面的角色是按照我这个原型来创作的。","燕人张飞再次，谁敢与我决一死战！","一旦留了这种发型，总会不自觉的喊出“哈撒给”。","黑长直的秀发，女生们都自愧不如。",
        "╱ ★゜铷淉嗳，綪堔嗳︶ㄣ。","无欲无求，无所追求，邋里邋遢，满脸胡渣。","就像从漫画里走出来的一样，说的是发型。","淡黄的长裙，蓬松的头发？","说待我长发及腰，就过来娶我的人呢？",
        "还得继续修炼，才可以变身为超级赛亚人。"
    };
    /// <summary>
    /// Linear scan that returns the first entry with a matching EndingID, or null when none
    /// matches; EndingContentDatas must already be loaded.
    /// </summary>
    public static EndingContentData GetEndingContentData(int id)
    {
        for (int i = 0; i < EndingContentDatas.Count; i++)
        {
            if (EndingContentDatas[i].EndingID == id)
            {
                return EndingContentDatas[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Same first-match scan over ItemDatas; an unknown id gives null, so callers must check the
    /// result before using it.
    /// </summary>
    public static ItemData GetItem(int id)
    {
        foreach (ItemData item in ItemDatas)
        {
            if (item.ItemID == id)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// 编号为****的选项
    /// </summary>
    public static readonly int[] KTV_OPTIONS = new int[] { 4025, 4026, 4024, 4009 };
    /// <summary>
    /// Like KTV_OPTIONS, each of these arrays feeds GetOptions, which offers only its last entry at
    /// hour 0 or 24 and every entry otherwise, so the last id is the one still available at
    /// midnight.
    /// </summary>
    public static readonly int[] CINEMA_OPTIONS = new int[] { 4023, 40091 };
    public static readonly int[] GAMINGROOM_OPTIONS = new int[] { 4021, 4022, 4020, 40092 };
    public static readonly int[] MALL_OPTIONS = new int[] { 4019, 40093 };
}
