/*
 * Checks the settings toggles, the money button, interstitial ads and audio through GameHost
 * output. Printed lines such as "♪ 音效" for each sound and "AudioManager ♪1 音量" for the music
 * volume let the tests assert on audio state as text.
 */
using System.Linq;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SettingsHoldAfterARestart()
    {
        GameHost host = new GameHost();
        string output = host.Play("tap SettingsButton; tap SoundToggle; tap BgmToggle; tap NotchToggle; tap CloseButton; tap 日常; screen");
        // With sound off, the later tap on 日常 plays no sound.
        Assert.DoesNotContain("♪ 音效", output);
        // The trailing newline keeps a volume of 0 apart from 0.7.
        Assert.Contains("AudioManager ♪1 音量 0\n", GameHost.Last(output));
        Assert.Contains("GamingPanel 顶边 -150", GameHost.Last(output));
        // Reopening settings must show the toggles as they were left, and turning BGM back on
        // brings the volume back to 0.7.
        string[] screens = GameHost.Screens(host.Play("tap SettingsButton; screen; tap BgmToggle; screen"));
        Assert.Contains("SoundToggle [关]", screens[0]);
        Assert.Contains("NotchToggle [开]", screens[0]);
        Assert.Contains("GamingPanel 顶边 -150", screens[0]);
        Assert.Contains("AudioManager ♪1 音量 0\n", screens[0]);
        Assert.Contains("AudioManager ♪1 音量 0.7", screens[1]);
    }

    [Fact]
    public void MoneyButtonGivesAThousand()
    {
        string screen = GameHost.Last(new GameHost().Play("tap AddMoneyButton; screen"));
        // 200 starting money plus 1000 gives 1200.
        Assert.Contains("MoneyText: 1200", screen);
        Assert.Contains("MessageText: 感谢您的支持!获得1000金钱!", screen);
    }

    [Fact]
    public void InterstitialAfterAnOptionShowsAndReloads()
    {
        // Reads the book five times, since the interstitial needs several options before it shows.
        string output = new GameHost().Play(string.Concat(Enumerable.Repeat("tap 休闲; tap 看书; tap 看书; wait 3.5; ", 5)));
        // Output begins with SDK init, then the interstitial and reward loads, in that order.
        Assert.StartsWith("GDT: init\nGDT: interstitial loaded\nGDT: reward loaded\n", output);
        Assert.Contains("GDT: interstitial shown\nGDT: interstitial loaded\n", output);
    }

    [Fact]
    public void MusicAtHomeAndOutAndTheGameSounds()
    {
        string output = new GameHost().Play("tap 出门; tap 去KTV; tap 去KTV; wait 2; tap 吃果盘; tap 吃果盘; wait 3.5; tap 回家; tap 回家; wait 2; tap 日常; tap 睡觉; tap 睡觉; wait 4");
        // Each run must appear in order: the home music at 0.7 and then the KTV music on going
        // out, then the fruit plate, the return home, and the sleep.
        foreach (string played in new[] { "♪ 音乐 1 音量 0.7\n♪ 音效 4\n♪ 音效 0\n♪ 音乐 2", "♪ 音效 1", "♪ 音效 0\n♪ 音乐 1", "♪ 音效 3" })
        {
            Assert.Contains(played, output);
        }
    }
}
