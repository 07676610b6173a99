/*
 * Drives the day cycle through GameHost's text commands against saved games that differ from the
 * Evening save in one or two fields, then reads the printed screens and the saved data. Each test
 * edits the Evening JSON with string Replace, so every replaced fragment must match that constant
 * exactly. In the Sleep script the first tap on 睡觉 only selects it, and the second tap confirms
 * it. Sleep covers a sleep, the morning report, a restart after an ending, and the endings that
 * come early.
 */
using System.Linq;
using Xunit;

public class DayTests
{
    private const string Evening = "{\"Hours\":20,\"Money\":200,\"RemainingDays\":5,\"ActivityStatus\":0,\"Health\":50,\"Mental\":40,\"Hair\":15,\"HairIndex\":5,\"HairStep\":2}";
    /// <summary>
    /// Opens the 日常 toggle, taps 睡觉 twice, waits four seconds for the night to pass, then prints
    /// one screen.
    /// </summary>
    private const string Sleep = "tap 日常; tap 睡觉; tap 睡觉; wait 4; screen";

    [Fact]
    public void SleepLeadsToTheNextMorningAndANewHairstyle()
    {
        // 发量70在第3级, 存档是第2级: 早上换发型
        GameHost host = new GameHost(Evening.Replace("\"Hair\":15", "\"Hair\":43"));
        string output = host.Play(Sleep);
        string screen = GameHost.Last(output);
        Assert.Contains("♪ 音效 3", output);
        Assert.Contains("TimeText: 08:00", screen);
        // Days drop by one across the night: 5 in the save becomes 4.
        Assert.Contains("DaysText: 剩余4天", screen);
        Assert.Contains("NewTag", screen);
        // The new style's name must be one of the seven names at index 12 through 18.
        Assert.Contains(ConstData.HairNames.Skip(12).Take(7), name => screen.Contains("NameText: " + name));
        // The tier reached is stored in the save, 2 becoming 3.
        Assert.Contains("\"HairStep\":3", host.SaveData);
    }

    [Fact]
    public void AfterASleepTheNextTapOnSleepOnlyShowsItsTip()
    {
        // screens[0] is the morning after Sleep; screens[1] follows one tap on 睡觉; screens[2]
        // follows the confirming tap and the night.
        string[] screens = GameHost.Screens(new GameHost().Play(Sleep + "; tap 日常; tap 睡觉; screen; tap 睡觉; wait 4; screen"));
        Assert.Contains("DescriptionText: 早点休息", screens[1]);
        // A single tap leaves the day unchanged at 28, one below the new game's 29.
        Assert.Contains("DaysText: 剩余28天", screens[1]);
        Assert.Contains("DaysText: 剩余27天", screens[2]);
    }

    [Fact]
    public void RecordShowsAStyleUnlockedBeforeARestart()
    {
        GameHost host = new GameHost(Evening.Replace("\"Hair\":15", "\"Hair\":43"));
        host.Play(Sleep);
        string[] screens = GameHost.Screens(host.Play("tap RecordButton; screen; tap CloseButton; screen"));
        // Reads the style index from the save after the sleep, so the check follows whatever style
        // was drawn.
        int index = int.Parse(System.Text.RegularExpressions.Regex.Match(host.SaveData, "\"HairIndex\":(\\d+)").Groups[1].Value);
        Assert.Contains($"HairTexts{index}: {ConstData.HairNames[index]} / {ConstData.HairDes[index]}", screens[0]);
        // Slot 0 is not unlocked, so the record marks it as locked.
        Assert.Contains("HairTexts0: 未解锁", screens[0]);
        Assert.DoesNotContain("RecordPanel", screens[1]);
    }

    [Fact]
    public void LastDayEndsByTotalHairAndRestartBeginsANewGame()
    {
        // With zero days left, the sleep ends the game instead of starting a morning.
        GameHost host = new GameHost(Evening.Replace("\"RemainingDays\":5", "\"RemainingDays\":0"));
        string[] screens = GameHost.Screens(host.Play(Sleep + "; tap EndingPanel; screen; tap EndingPanel; screen; tap RestartButton; wait 1; screen"));
        // screens[0] is the first ending line; each tap on EndingPanel moves on by one, and the
        // title only comes on the third screen.
        Assert.Contains("EndingImg <6004>", screens[0]);
        Assert.Contains("DescriptionText: 三十天过去了，头发勉强还能看。", screens[0]);
        Assert.Contains("DescriptionText: 一阵大风吹过", screens[1]);
        Assert.DoesNotContain("TitleText", screens[1]);
        Assert.Contains("TitleText: 《无情妖风》", screens[2]);
        Assert.Contains("RestartButton", screens[2]);
        // The restart goes back to a fresh game, not to the ending save: 29 days, 08:00, 200
        // money.
        GameHost.Shows(screens[3], "DaysText: 剩余29天", "TimeText: 08:00", "MoneyText: 200", "日常 [关]");
        Assert.DoesNotContain("EndingPanel", screens[3]);
    }

    [Fact]
    public void RestartAfterAnEndingWhileOutBeginsAtHome()
    {
        // The player is out (ActivityStatus 3) at 10:00 with Health 1, so the arcade visit ends
        // the game.
        GameHost host = new GameHost(Evening.Replace("\"Hours\":20", "\"Hours\":10").Replace("\"ActivityStatus\":0", "\"ActivityStatus\":3").Replace("\"Health\":50", "\"Health\":1"));
        string screen = GameHost.Last(host.Play("tap 打街机; tap 打街机; wait 4; tap EndingPanel; tap EndingPanel; tap RestartButton; wait 1; screen"));
        // After the restart the home screen comes back, and OptionButton, which the outing showed,
        // is gone.
        GameHost.Shows(screen, "PlaceText: 家", "DaysText: 剩余29天", "日常 [关]", "SettingsButton", "NightScene");
        Assert.DoesNotContain("OptionButton", screen);
    }

    [Theory]
    [InlineData("\"Health\":50", "\"Health\":5", "tap 日常; tap 打工; tap 打工; wait 4; screen", "6008")]
    [InlineData("\"Mental\":40", "\"Mental\":5", "tap 日常; tap 打工; tap 打工; wait 4; screen", "6009")]
    [InlineData("\"HairIndex\"", "\"Items\":[{\"ItemID\":3006,\"Count\":1}],\"HairIndex\"", Sleep, "6003")]
    public void EarlyEndings(string from, string to, string commands, string ending)
    {
        // Hours 8 gives the morning; each row changes one more field to lead to its ending.
        string screen = GameHost.Last(new GameHost(Evening.Replace("\"Hours\":20", "\"Hours\":8").Replace(from, to)).Play(commands));
        Assert.Contains("EndingImg <" + ending + ">", screen);
    }
}
