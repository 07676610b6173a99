/*
 * Checks the first screen of a new game and of a saved one, and that the state holds across
 * separate Play calls on one host.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void NewGameStartsAtHomeOnTheFirstMorning()
    {
        string screen = GameHost.Last(new GameHost().Play("screen"));
        // A new game starts with 29 days left, 08:00, 200 money, every home toggle closed and
        // style 5.
        GameHost.Shows(screen, "PlaceText: 家", "DaysText: 剩余29天", "TimeText: 08:00", "TimePartText: A.M", "MoneyText: 200",
            "HairSlider = 0.42", "HealthSlider = 0.5", "MentalSlider = 0.4", "日常 [关]", "出门 [关]", "休闲 [关]", "其他 [关]", "HairStyles5");
    }

    [Fact]
    public void SavedGameStartsWhereItWasSaved()
    {
        GameHost host = new GameHost("{\"Hours\":14,\"Money\":500,\"RemainingDays\":20,\"ActivityStatus\":1,\"Health\":50,\"Mental\":40,\"Hair\":15,\"HairIndex\":5}");
        string screen = GameHost.Last(host.Play("screen"));
        // ActivityStatus 1 places the player at the KTV, with its options and no home toggles;
        // 14:00 reads as P.M.
        GameHost.Shows(screen, "TimeText: 14:00", "TimePartText: P.M", "MoneyText: 500", "DaysText: 剩余20天", "PlaceText: KTV", "NameText: 唱歌", "NameText: 回家");
        Assert.DoesNotContain("TogglesParent", screen);
    }

    [Fact]
    public void QuittingKeepsTheMorningAndThePlace()
    {
        GameHost host = new GameHost();
        host.Play("tap 日常; tap 睡觉; tap 睡觉; wait 4");
        string screen = GameHost.Last(host.Play("screen"));
        Assert.Contains("DaysText: 剩余28天", screen);
        Assert.Contains("TimeText: 08:00", screen);
        // The next morning's outing reaches the KTV with its options intact.
        host.Play("tap 出门; tap 去KTV; tap 去KTV; wait 2");
        screen = GameHost.Last(host.Play("screen"));
        Assert.Contains("PlaceText: KTV", screen);
        Assert.Contains("NameText: 唱歌", screen);
    }
}
