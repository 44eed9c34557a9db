/*
 * Checks rules that span several actions: the rhythm of the rate prompt, which level gets
 * unlocked, when Next is hidden, the interstitial fallback and StopTimer. Each test relies on the
 * base class having cleared PlayerPrefs and reset the static counters before it runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using Xunit;

/// <summary>The rules that the level rests on, beyond the one path each test in FlowTests takes.</summary>
public class RuleTests : LevelTest
{
    [Fact]
    public void RatePromptOnEveryThirdCompletionUntilRated()
    {
        Open(1, 1);
        // The base constructor sets rateScreenCounter to 1, and the prompt shows on the third and
        // sixth completions; after YesRate, three more completions bring no prompt.
        bool[] shown = new bool[6];
        for (int i = 0; i < shown.Length; i++)
        {
            Obj("gameRateScreen").SetActive(false);
            Click(Game.LevelCompleted);
            shown[i] = On("gameRateScreen");
        }
        Assert.Equal(new[] { false, false, true, false, false, true }, shown);

        Click(Game.YesRate);
        Obj("gameRateScreen").SetActive(false);
        for (int i = 0; i < 3; i++) Click(Game.LevelCompleted);
        Assert.False(On("gameRateScreen"));
    }

    [Fact]
    public void UnlocksOnlyFromTheHighestUnlockedLevel()
    {
        Open(1, 1);
        // Completing level 1 after level 3 was reached must not lower the saved value; episode 3
        // keeps its own key, which is raised to 2 without touching episode 1's.
        PlayerPrefs.SetInt("EpisodeOneLevelNum", 3); // level 3 was reached before
        Click(Game.LevelCompleted);
        Assert.Equal(3, Pref("EpisodeOneLevelNum"));

        Open(3, 1);
        Click(Game.LevelCompleted);
        Assert.Equal(2, Pref("EpisodeThreeLevelNum"));
        Assert.Equal(3, Pref("EpisodeOneLevelNum"));
    }

    [Fact]
    public void NextHiddenOnceOnAnEpisodesLastLevel()
    {
        // Level 2 is episode 2's last, so Next is hidden there; completing level 1 afterwards
        // shows Next again, so the hiding does not carry over to the next opening.
        Open(2, 2);
        Click(Game.LevelCompleted);
        Assert.False(On("nextButton"));

        Open(2, 1);
        Click(Game.LevelCompleted);
        Assert.True(On("nextButton"));
    }

    [Fact]
    public void InterstitialsFallBackToAdMobAndStopWhenAdsAreBought()
    {
        // Only AdMob has ads, so every pause falls back to it; once ShowAds is 3, the fourth pause
        // shows no ad at all.
        MobileAds.hasAd = true;
        Open(1, 1);
        for (int i = 0; i < 3; i++) Click(Game.PauseGame);
        Assert.Equal(3, reports.Count(r => r == "ad AdMob interstitial interstitial-unit"));

        PlayerPrefs.SetInt("ShowAds", 3); // the test's own purchase
        Click(Game.PauseGame);
        Assert.Equal(3, reports.Count(r => r.StartsWith("ad ")));
    }

    [Fact]
    public void StopTimerHoldsTheClock()
    {
        Open(1, 1);
        // StopTimer, called before play starts, must hold the clock through two seconds of
        // waiting.
        Click(Game.StopTimer);
        Text time = Obj("timeText").GetComponent<Text>();
        string shown = time.text;
        LevelScene.Wait(2);
        Assert.Equal(shown, time.text);
    }
}
