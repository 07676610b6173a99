/*
 * Holds the event, option and ending tables and looks entries up by ID. Each setter copies its
 * list only on the first call and ignores later calls, so the data cannot be replaced once set.
 * Lookups scan in order and return the first match, so with duplicate IDs the earlier entry wins.
 * They return null if the list was never set or no ID matches.
 */
using System.Collections.Generic;

public class EventManager : SingletonMono<EventManager>
{
    private List<EventData> EventDatas;
    private List<OptionData> OptionDatas;
    private List<EndingData> EndingDatas;
    public override void Init()
    {
        base.Init();
    }
    public void SetEventDatas(List<EventData> events)
    {
        if (EventDatas != null)
        {
            return;
        }

        EventDatas = new List<EventData>();
        // The entries are copied into a new list, so later changes to the caller's list do not
        // reach this one.
        EventDatas.AddRange(events);
    }

    public void SetOptionDatas(List<OptionData> options)
    {
        if (OptionDatas != null)
        {
            return;
        }

        OptionDatas = new List<OptionData>();
        OptionDatas.AddRange(options);
    }

    public void SetEndingDatas(List<EndingData> endings)
    {
        if (EndingDatas != null)
        {
            return;
        }

        EndingDatas = new List<EndingData>();
        EndingDatas.AddRange(endings);
    }
    

    public EventData GetEventData(int id)
    {
        if (EventDatas == null)
        {
            return null;
        }
        foreach (var item in EventDatas)
        {
            if (item.EventID == id)
            {
                return item;
            }
        }
        return null;
    }

    public OptionData GetOptionData(int id)
    {
        if (OptionDatas == null)
        {
            return null;
        }
        foreach (var item in OptionDatas)
        {
            if (item.OptionID == id)
            {
                return item;
            }
        }
        return null;
    }

    public EndingData GetEndingData(int id)
    {
        if (EndingDatas == null)
        {
            return null;
        }
        foreach (var item in EndingDatas)
        {
            if (item.EndingID == id)
            {
                return item;
            }
        }
        return null;
    }

    public EndingData[] GetEndings()
    {
        // Unlike the lookups, this has no null guard, so SetEndingDatas must have run first.
        return EndingDatas.ToArray();
    }
}
