/*
 * Loads the game data tables and the ad manager directly, without GameHost. The constructor points
 * Resources at the real data before every test, since xUnit builds a new instance for each test.
 * The data test also checks that a copy of every file ending in a newline still loads in full.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>In this process: the data that the game loads, and the reward ad.</summary>
public class RulesTests
{
    public RulesTests()
    {
        Resources.RootPath = Program.FindResources();
    }

    [Fact]
    public void DataHoldsEveryIdThatTheCodeNames()
    {
        // EventManager is set up before DataReader reads the tables.
        SingletonMono<EventManager>.Instance.Init();
        SingletonMono<DataReader>.Instance.Init();
        EventManager events = SingletonMono<EventManager>.Instance;
        // Every option the constants name, plus options 4002 through 4026, must exist.
        int[] named = ConstData.KTV_OPTIONS.Concat(ConstData.CINEMA_OPTIONS).Concat(ConstData.GAMINGROOM_OPTIONS).Concat(ConstData.MALL_OPTIONS)
            .Concat(Enumerable.Range(4002, 25)).ToArray();
        Assert.All(named, id => Assert.NotNull(events.GetOptionData(id)));
        // The events these options lead to must exist, plus events 5001 and 5002.
        Assert.All(named.SelectMany(id => events.GetOptionData(id).EventsID).Append(5001).Append(5002), id => Assert.NotNull(events.GetEventData(id)));
        Assert.NotNull(ConstData.GetItem(3006));
        EndingData[] endings = events.GetEndings();
        Assert.Equal(ConstData.EndingTitles, endings.Select(e => e.EndingName));
        Assert.All(endings, e => Assert.NotEmpty(ConstData.GetEndingContentData(e.EndingID).Contents));
        // The first seven endings' hair ranges must leave no gap, even at the int extremes.
        foreach (int hair in new[] { int.MinValue, -5, 0, 20, 21, 42, 60, 90, 91, int.MaxValue })
        {
            Assert.Contains(endings.Take(7), e => hair >= e.EndingRangeMin && hair <= e.EndingRangeMax);
        }

        // Files that end with a newline load to their last table
        string root = Directory.CreateTempSubdirectory("res").FullName;
        Directory.CreateDirectory(Path.Combine(root, "Data"));
        foreach (string file in Directory.GetFiles(Path.Combine(Resources.RootPath, "Data")))
        {
            File.WriteAllText(Path.Combine(root, "Data", Path.GetFileName(file)), File.ReadAllText(file) + "\n");
        }
        Resources.RootPath = root;
        // Rereads the copy with the trailing newlines and checks the ending contents again.
        SingletonMono<DataReader>.Instance.Init();
        Assert.All(endings, e => Assert.NotEmpty(ConstData.GetEndingContentData(e.EndingID).Contents));
    }

    [Fact]
    public void RewardAdCallsBackOnce()
    {
        ADManager ads = SingletonMono<ADManager>.Instance;
        ads.Init();
        Assert.True(ADManager.RewardADLoaded && ADManager.InterstitialADLoaded);
        int rewards = 0;
        // The callback runs before CallRewardAD returns, and exactly once.
        ads.CallRewardAD(() => rewards++);
        Assert.Equal(1, rewards);
        // The reward ad is ready again after it is used.
        Assert.True(ADManager.RewardADLoaded);
    }
}
