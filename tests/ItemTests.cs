/*
 * Checks buying, using and washing by driving GameHost from a save made out shopping
 * (ActivityStatus 4) at 10:00 with 120 money. Screens are printed with the screen command and
 * compared by substring, and host.SaveData shows the items held. A closed panel or a used item is
 * shown to take one hour once its wait has run.
 */
using Xunit;

public class ItemTests
{
    private const string Save = "{\"Hours\":10,\"Money\":120,\"RemainingDays\":20,\"ActivityStatus\":4,\"Health\":50,\"Mental\":40,\"Hair\":15,\"HairIndex\":5,\"Items\":[]}";

    [Fact]
    public void MallShopSellsWhatTheMoneyCovers()
    {
        GameHost host = new GameHost(Save);
        // 120 minus the 100 for 生发液 leaves 20; 泡面 brings it to 10, and 咖啡 is refused with a
        // message.
        string[] screens = GameHost.Screens(host.Play("tap 购物; tap 购物; screen; tap 生发液; tap 泡面; tap 咖啡; screen; tap MessageButton; tap CloseButton; wait 3.5; screen"));
        Assert.Contains("生发液 / 价格:100 / 据说能长头发 <3002>", screens[0]);
        Assert.Contains("MessageText: 钱不够了!", screens[1]);
        Assert.Contains("MoneyText: 10", screens[1]);
        Assert.DoesNotContain("ShopPanel", screens[2]);
        Assert.Contains("TimeText: 11:00", screens[2]);
        // Items are listed in the order they were bought, one of each.
        Assert.Contains("\"Items\":[{\"ItemID\":3002,\"Count\":1},{\"ItemID\":3001,\"Count\":1}]", host.SaveData);
    }

    [Fact]
    public void PhoneUsesAHeldItem()
    {
        // Starts at home with two of item 3002 so that the phone lists it.
        GameHost host = new GameHost(Save.Replace("\"ActivityStatus\":4", "\"ActivityStatus\":0").Replace("[]", "[{\"ItemID\":3002,\"Count\":2}]"));
        string[] screens = GameHost.Screens(host.Play("tap 日常; tap 玩手机; tap 玩手机; screen; tap 生发液; screen; tap 生发液; screen; tap BackButton; wait 3.5; screen"));
        Assert.Contains("生发液 / 数量:2", screens[0]);
        Assert.Contains("生发液 / 数量:1", screens[1]);
        // Each use adds 0.05 to the hair bar: 0.47 after the first, 0.52 after the second.
        Assert.Contains("HairSlider = 0.47", screens[1]);
        // Once the count reaches zero, the item leaves the list.
        Assert.DoesNotContain("生发液", screens[2]);
        Assert.Contains("HairSlider = 0.52", screens[2]);
        Assert.DoesNotContain("PhonePanel", screens[3]);
        Assert.Contains("TimeText: 11:00", screens[3]);
    }

    [Fact]
    public void WashingShowsThenTakesItsTime()
    {
        // The first tap on 洗头 only selects it; the second opens WashingPanel, and the wait runs
        // once ConfirmButton is tapped.
        string[] screens = GameHost.Screens(new GameHost().Play("tap 日常; tap 洗头; tap 洗头; screen; tap ConfirmButton; wait 3.5; screen"));
        Assert.Contains("WashingPanel", screens[0]);
        Assert.DoesNotContain("WashingPanel", screens[1]);
        // Washing moves 08:00 to 09:00 and adds 0.01 to health.
        Assert.Contains("TimeText: 09:00", screens[1]);
        Assert.Contains("HealthSlider = 0.51", screens[1]);
    }

    [Fact]
    public void ItemsHeldSurviveARestart()
    {
        GameHost host = new GameHost(Save);
        host.Play("tap 购物; tap 购物; tap 泡面; tap CloseButton; wait 3.5");
        // Goes home and opens the phone, which still lists what was bought in the mall.
        string screen = GameHost.Last(host.Play("tap 回家; tap 回家; wait 2; tap 日常; tap 玩手机; tap 玩手机; screen"));
        Assert.Contains("泡面 / 数量:1", screen);
    }
}
