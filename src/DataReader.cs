/*
 * Loads five comma-separated text tables from Resources at startup and hands each parsed list to
 * its owner. Events, options and endings go to EventManager, while items and ending contents go to
 * static lists in ConstData. Init runs the loaders in a fixed order, and each loader turns every
 * line into one record by the position of its fields. A missing asset, a short line or an
 * unparsable number throws and stops the loading steps after it.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataReader : SingletonMono<DataReader>
{
    private string ItemDataPath = string.Empty;
    public override void Init()
    {
        base.Init();
        OnLoadData();
    }
    /// <summary>
    /// 开始读取数据
    /// </summary>
    private void OnLoadData()
    {
        // The loaders do not read each other's results, but code calling ConstData.GetItem or
        // GetEndingContentData needs this sequence to have finished.
        OnLoadEventsData();
        OnLoadOptionsData();
        OnLoadItemsData();
        OnLoadEndingData();
        OnLoadEndingContentData();
    }
    /// <summary>
    /// 从TXT中读取数据
    /// 事件数据逗号分割不可用
    /// </summary>
    private void OnLoadEventsData()
    {
        TextAsset textAsset = Resources.Load<TextAsset>(ConstData.EVENT_DATA_PATH);
        // Lines are split on '\n' only, after the trailing newline is trimmed. A '\r' stays on the
        // last field.
        string[] eSplit = textAsset.text.TrimEnd().Split('\n');
        List<EventData> eventDatas = new List<EventData>();
        foreach (string item in eSplit)
        {
            EventData eventData = new EventData();
            string[] valueArr = item.Split(',');
            eventData.EventID = int.Parse(valueArr[0]);
            eventData.EventName = valueArr[1];
            // float.Parse follows the current culture, so the decimal separator in the file must
            // match it.
            eventData.Probability = float.Parse(valueArr[2]);
            eventData.Health = int.Parse(valueArr[3]);
            eventData.Mental = int.Parse(valueArr[4]);
            eventData.Hair = int.Parse(valueArr[5]);
            eventData.Money = int.Parse(valueArr[6]);
            // Column layout: id, name, probability, health, mental, hair, money, description.
            eventData.EventDescription = valueArr[7];
            eventDatas.Add(eventData);
        }
        EventManager.Instance.SetEventDatas(eventDatas);
        // Frees assets that are no longer referenced, such as the TextAsset whose text has just
        // been parsed.
        Resources.UnloadUnusedAssets();
    }
    private void OnLoadOptionsData()
    {
        string[] sArray = Resources.Load<TextAsset>(ConstData.OPTION_DATA_PATH).text.TrimEnd().Split('\n');
        List<OptionData> optionDatas = new List<OptionData>();
        foreach (string item in sArray)
        {
            string[] valueArr = item.Split(',');
            OptionData optionData = new OptionData();
            optionData.OptionID = int.Parse(valueArr[0]);
            optionData.OptionName = valueArr[1];
            optionData.TimeConsume = int.Parse(valueArr[2]);
            optionData.Health = int.Parse(valueArr[3]);
            optionData.Mental = int.Parse(valueArr[4]);
            optionData.Hair = int.Parse(valueArr[5]);
            optionData.Money = int.Parse(valueArr[6]);
            optionData.ConfirmText = valueArr[7];
            optionData.EventsID = new List<int>();
            // The event column is split only when it is longer than one character, so a
            // placeholder like '0' or an empty field leaves EventsID empty, while '5001|5002'
            // yields two ids.
            if (valueArr[8].Length > 1)
            {
                string[] eventsStr = valueArr[8].Split('|');
                foreach (var eventId in eventsStr)
                {
                    optionData.EventsID.Add(int.Parse(eventId));
                }
            }
            optionData.Descriptions = new List<string>();
            // Split always returns at least one piece, so a field without '|' becomes one
            // description and 'a|b' becomes two.
            string[] descriptions = valueArr[9].Split('|');
            if (descriptions.Length == 1)
            {
                optionData.Descriptions.Add(descriptions[0]);
            }
            else
            {
                optionData.Descriptions.AddRange(descriptions);
            }
            optionDatas.Add(optionData);
        }
        EventManager.Instance.SetOptionDatas(optionDatas);
    }
    private void OnLoadItemsData()
    {
        string[] strItemDatas = Resources.Load<TextAsset>(ConstData.ITEM_DATA_PATH).text.TrimEnd().Split('\n');
        List<ItemData> itemDatas = new List<ItemData>();
        foreach (string itemStr in strItemDatas)
        {
            ItemData item = new ItemData();
            string[] items = itemStr.Split(',');
            item.ItemID = int.Parse(items[0]);
            item.ItemName = items[1];
            item.Type = int.Parse(items[2]); //0为食物 1为药物
            // The column order differs from events: price comes at index 3, before the health,
            // mental and hair effects.
            item.Price = int.Parse(items[3]);
            item.Health = int.Parse(items[4]);
            item.Mental = int.Parse(items[5]);
            item.Hair = int.Parse(items[6]);
            item.ItemDescription = items[7];
            itemDatas.Add(item);
        }
        ConstData.ItemDatas = itemDatas;
    }
    private void OnLoadEndingData()
    {
        string[] endingArr = Resources.Load<TextAsset>(ConstData.ENDING_DATA_PATH).text.TrimEnd().Split('\n');
        List<EndingData> endingDatas = new List<EndingData>();
        foreach (string ending in endingArr)
        {
            EndingData endingData = new EndingData();
            string[] valueArr = ending.Split(',');
            endingData.EndingID = int.Parse(valueArr[0]);
            endingData.EndingName = valueArr[1];
            // The range column holds 'min|max'; for example, '40|60' gives EndingRangeMin 40 and
            // EndingRangeMax 60.
            string[] rangeStrs = valueArr[2].Split('|');
            endingData.EndingRangeMin = int.Parse(rangeStrs[0]);
            endingData.EndingRangeMax = int.Parse(rangeStrs[1]);
            endingDatas.Add(endingData);
        }
        EventManager.Instance.SetEndingDatas(endingDatas);
    }
    private void OnLoadEndingContentData()
    {
        string[] contentArr = Resources.Load<TextAsset>(ConstData.ENDING_CONTENT_PATH).text.TrimEnd().Split('\n');
        List<EndingContentData> contentDatas = new List<EndingContentData>();
        foreach (string item in contentArr)
        {
            EndingContentData contentData = new EndingContentData();
            string[] contents = item.Split(',');
            contentData.EndingID = int.Parse(contents[0]);
            // Every field after the id becomes one content line, so the line '6001,a,b' gives two
            // contents and content text cannot itself contain a comma.
            for (int j = 1; j < contents.Length; j++)
            {
                contentData.Contents.Add(contents[j]);
            }
            contentDatas.Add(contentData);
        }
        // Replaces the whole list that GetEndingContentData searches.
        ConstData.EndingContentDatas = contentDatas;
    }
}
