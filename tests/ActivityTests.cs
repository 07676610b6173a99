/*
 * Play-through tests for the day's activities. Each test builds a GameHost from its default save
 * or from a JSON save string and runs a semicolon-separated script of tap, wait and screen steps.
 * It then checks the screen dumps, split out by GameHost.Screens or taken with Last, and the saved
 * JSON in SaveData. Tapping an option once shows its tip and tapping it again starts it, so most
 * scripts tap each option twice.
 */
using Xunit;

public class ActivityTests
{
    /// <summary>
    /// A save at the KTV at 22:00 with 300 money. Tests derive variants with string Replace, which
    /// changes every match, so each replaced text must occur once, as "300" does, only in Money.
    /// </summary>
    private const string AtKtv = "{\"Hours\":22,\"Money\":300,\"RemainingDays\":10,\"ActivityStatus\":1,\"Health\":50,\"Mental\":40,\"Hair\":15,\"HairIndex\":5,\"HairStep\":2}";

    /// <summary>
    /// The reading option takes 2 hours from 08:00, so the clock reads 10:00 and Hours is saved as
    /// 10. Mental rises to 43, and the slider shows it as 43/100 = 0.43.
    /// </summary>
    [Fact]
    public void HomeOptionShowsItsTipThenTakesItsHoursAndIsSaved()
    {
        GameHost host = new GameHost();
        string[] screens = GameHost.Screens(host.Play("tap 休闲; tap 看书; screen; tap 看书; wait 1; screen; wait 2.5; screen"));
        Assert.Contains("DescriptionText: 书中自有黄金屋 / <size=34>(时间消耗:2小时)</size>", screens[0]);
        Assert.Contains("ContentText: 正在看书...", screens[1]);
        Assert.Contains("TimeText: 08:00", screens[1]);
        Assert.Contains("TimeText: 10:00", screens[2]);
        Assert.Contains("MentalSlider = 0.43", screens[2]);
        Assert.Contains("Msg: 心理↑", screens[2]);
        Assert.Contains("\"Mental\":43", host.SaveData);
        Assert.Contains("\"Hours\":10", host.SaveData);
    }

    /// <summary>
    /// Once the takeaway finishes, ActivityStatus is saved as 0, and a later screen shows home with
    /// its toggles and settings button.
    /// </summary>
    [Fact]
    public void TakeawayLeavesTheGameAtHomeForTheNextStart()
    {
        GameHost host = new GameHost();
        host.Play("tap 其他; tap 叫外卖; tap 叫外卖; wait 4");
        Assert.Contains("\"ActivityStatus\":0", host.SaveData);
        string screen = GameHost.Last(host.Play("screen"));
        GameHost.Shows(screen, "PlaceText: 家", "日常 [关]", "其他 [关]", "SettingsButton");
    }

    /// <summary>
    /// With Money replaced by 50, the option is refused, and both the money and the 22:00 clock
    /// stay unchanged.
    /// </summary>
    [Fact]
    public void VenueOptionThatCostsMoreThanIsHeldIsRefused()
    {
        GameHost host = new GameHost(AtKtv.Replace("300", "50"));
        string screen = GameHost.Last(host.Play("tap 唱歌; tap 唱歌; wait 3.5; screen"));
        Assert.Contains("MessageText: 钱都没有!还敢出来玩", screen);
        Assert.Contains("MoneyText: 50", screen);
        Assert.Contains("TimeText: 22:00", screen);
    }

    /// <summary>
    /// Visits the four venues in turn on one host. Each venue screen must hide the home toggles and
    /// settings button, and going home must save ActivityStatus 0. Then a KTV fruit plate costs 80
    /// money and 1 hour, leaving 120 money at 09:00.
    /// </summary>
    [Fact]
    public void EachVenueIsReachedAndLeftForHome()
    {
        GameHost host = new GameHost();
        string[][] venues =
        {
            new[] { "逛商场", "商场", "购物" }, new[] { "去游戏厅", "游戏厅", "抓娃娃" }, new[] { "去电影院", "电影院", "看电影" }, new[] { "去KTV", "KTV", "唱歌" },
        };
        foreach (string[] venue in venues)
        {
            string[] screens = GameHost.Screens(host.Play($"tap 出门; tap {venue[0]}; tap {venue[0]}; wait 2; screen; tap 回家; tap 回家; wait 2; screen"));
            Assert.Contains("PlaceText: " + venue[1], screens[0]);
            Assert.Contains("NameText: " + venue[2], screens[0]);
            Assert.DoesNotContain("SettingsButton", screens[0]);
            Assert.DoesNotContain("TogglesParent", screens[0]);
            Assert.Contains("PlaceText: 家", screens[1]);
            Assert.Contains("TogglesParent", screens[1]);
            Assert.Contains("SettingsButton", screens[1]);
            Assert.Contains("\"ActivityStatus\":0", host.SaveData);
        }
        string[] ktv = GameHost.Screens(host.Play("tap 出门; tap 去KTV; tap 去KTV; wait 2; tap 吃果盘; screen; tap 吃果盘; wait 3.5; screen"));
        Assert.Contains("DescriptionText: 来份果盘 / <size=34>(时间消耗:1小时)</size> / <size=34>(金币消耗:80)</size>", ktv[0]);
        Assert.Contains("MoneyText: 120", ktv[1]);
        Assert.Contains("TimeText: 09:00", ktv[1]);
    }

    /// <summary>
    /// Two one-hour fruit plates from 22:00 reach 24, shown as 00:00, after which only the way home
    /// is offered. Home then says it is time to sleep, and dismissing that gives 08:00 with days
    /// going from 10 to 9. A home option at hour 0 is refused the same way.
    /// </summary>
    [Fact]
    public void AtMidnightOnlyTheWayHomeAndThenSleep()
    {
        GameHost host = new GameHost(AtKtv);
        string[] screens = GameHost.Screens(host.Play("tap 吃果盘; tap 吃果盘; wait 3.5; tap 吃果盘; tap 吃果盘; wait 4; screen; tap 回家; tap 回家; wait 2; screen; tap MessageButton; wait 4; screen"));
        Assert.Contains("TimeText: 00:00", screens[0]);
        Assert.Contains("NameText: 回家", screens[0]);
        Assert.DoesNotContain("NameText: 唱歌", screens[0]);
        Assert.Contains("MessageText: 太晚了，乖乖睡觉吧。", screens[1]);
        Assert.Contains("TimeText: 08:00", screens[2]);
        Assert.Contains("DaysText: 剩余9天", screens[2]);

        GameHost home = new GameHost(AtKtv.Replace("\"Hours\":22", "\"Hours\":0").Replace("\"ActivityStatus\":1", "\"ActivityStatus\":0"));
        screens = GameHost.Screens(home.Play("tap 休闲; tap 看书; tap 看书; screen; tap MessageButton; wait 4; screen"));
        Assert.Contains("MessageText: 太晚了，乖乖睡觉吧。", screens[0]);
        Assert.Contains("TimeText: 08:00", screens[1]);
    }

    /// <summary>
    /// Work from the default start shows SceneImgs1 while it runs and ends at 14:00 with 500 money.
    /// Starting at 15:00, work is refused and money stays at 300.
    /// </summary>
    [Fact]
    public void WorkPaysUntilTwoInTheAfternoon()
    {
        GameHost host = new GameHost();
        string[] screens = GameHost.Screens(host.Play("tap 日常; tap 打工; tap 打工; wait 1; screen; wait 4; screen"));
        Assert.Contains("Main <SceneImgs1>", screens[0]);
        Assert.Contains("ContentText: 正在努力打工中...", screens[0]);
        Assert.Contains("Main <SceneImgs0>", screens[1]);
        Assert.Contains("MoneyText: 500", screens[1]);
        Assert.Contains("TimeText: 14:00", screens[1]);
        Assert.Contains("\"Money\":500", host.SaveData);

        GameHost late = new GameHost(AtKtv.Replace("\"Hours\":22", "\"Hours\":15").Replace("\"ActivityStatus\":1", "\"ActivityStatus\":0"));
        string screen = GameHost.Last(late.Play("tap 日常; tap 打工; tap 打工; wait 4; screen"));
        Assert.Contains("MessageText: 太晚了，已经无法去打工了。", screen);
        Assert.Contains("MoneyText: 300", screen);
    }

    /// <summary>
    /// The fitness option ends in a strain event whose changes apply only when CloseButton is
    /// pressed: health goes from 0.5 to 0.45 and the panel closes.
    /// </summary>
    [Fact]
    public void RandomEventAppliesItsOwnChangesWhenClosed()
    {
        GameHost host = new GameHost();
        string[] screens = GameHost.Screens(host.Play("tap 休闲; tap 健身; tap 健身; wait 3.5; screen; tap CloseButton; screen"));
        Assert.Contains("NameText: 拉伤", screens[0]);
        Assert.Contains("DescriptionText: 健身时不小心拉伤了肌肉", screens[0]);
        Assert.Contains("HealthSlider = 0.5", screens[0]);
        Assert.Contains("HealthSlider = 0.45", screens[1]);
        Assert.Contains("MentalSlider = 0.38", screens[1]);
        Assert.DoesNotContain("RandomEventPanel", screens[1]);
    }
}
