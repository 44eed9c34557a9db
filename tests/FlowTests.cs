/*
 * Drives the level scene through the player's paths, with one fact for each path. Each test opens
 * a level with the base class's Open and acts through Click, so a frame follows every action, and
 * advances time with LevelScene.Wait. It then checks which root objects are active, what Text
 * components show, which PlayerPrefs integers were saved and which lines the engine reported.
 * Saved data and ad availability are reset only when a test starts, so a test that calls Open
 * several times carries coins and settings from one opening to the next. The hasAd flags set
 * before an Open decide which ad network answers.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using ChartboostSDK;
using Xunit;

/// <summary>One test for each thing the level does, from opening it to the store buttons.</summary>
public class FlowTests : LevelTest
{
    /// <summary>
    /// Reads the text of the Text component on the active scene's root object with this name; Obj
    /// uses First, so a missing name throws and fails the test.
    /// </summary>
    static string TextOf(string name) => Obj(name).GetComponent<Text>().text;

    [Fact]
    public void OpensTheSavedLevel()
    {
        // Level 2 of episode 2 is chosen here; only its root objects and its active ground should
        // be on, while the player canvas and HUD wait for play to start.
        Open(2, 2);
        Assert.True(On("Episode2 Level2"));
        Assert.False(On("Episode2 Level1"));
        Assert.True(On("Episode2 Level2 ActiveGround"));
        Assert.False(On("Episode2 Level2 DeActiveGround"));
        Assert.False(On("Episode2 Level2 PlayerCanvas"));
        Assert.False(On("Episode2 Level2 HudSystem"));
    }

    [Fact]
    public void BoardWithoutCutSceneTypesTheObjective()
    {
        Open(1, 1);
        // Level 1 of episode 1 has no cut scene, so the plain objective panel and its start button
        // are up on the first frame.
        Assert.True(On("gameObjectiveScreen") && On("gameObjectivePanelWithoutCutScene") && On("objectiveButtonSBG"));
        Assert.False(On("Episode1 Level1 cutScenePath"));
        string objective = LevelManager.instance.objective;
        // One frame after opening, the typer has written only the first character; three seconds
        // later the whole objective is shown, so the text is typed out over time rather than set
        // at once.
        Assert.Equal(objective.Substring(0, 1), TextOf("objectiveTextTyperwithOutCutScene"));
        LevelScene.Wait(3);
        Assert.Equal(objective, TextOf("objectiveTextTyperwithOutCutScene"));
    }

    [Fact]
    public void BoardWithCutSceneShowsStartButtonLater()
    {
        // The start button must still be hidden at 2.8 s and be up by 3.1 s, which pins its delay
        // inside that 0.3 s window.
        Open(1, 2); // skippable
        Assert.True(On("gameObjectivePanelWithCutScene"));
        LevelScene.Wait(2.8f);
        Assert.False(On("objectiveButtonSBG"));
        LevelScene.Wait(0.3f);
        Assert.True(On("objectiveButtonSBG"));
        Assert.Equal(LevelManager.instance.objective, TextOf("objectiveTextTyper"));

        // This cut scene plays to its end instead: four seconds are not enough, and only
        // CutSceneCompleted brings the start button.
        Open(1, 3); // played to its end
        LevelScene.Wait(4);
        Assert.False(On("objectiveButtonSBG"));
        Click(Game.CutSceneCompleted);
        Assert.True(On("objectiveButtonSBG"));
    }

    [Fact]
    public void StartPlaySpawnsThePlayer()
    {
        Open(1, 1); // rifle, time limit, minimap
        // OkButton starts play; the loop passes each name as the assert message, so a failure says
        // which object stayed off.
        Click(Game.OkButton);
        foreach (string name in new[] { "timeBar", "miniMap", "rewardVideoBtn", "pauseButton", "Episode1 Level1 RiflePlayer",
            "Episode1 Level1 RifelCam", "Episode1 Level1 PlayerCanvas", "Episode1 Level1 HudSystem",
            "Episode1 Level1 EnemyContainer", "Episode1 Level1 joyStick", "Episode1 Level1 ZoomButton" })
            Assert.True(On(name), name);
        Assert.False(On("gameObjectiveScreen"));
        // The rifle player must stand exactly on the level's spawn point once play starts.
        Assert.Equal(Obj("Episode1 Level1 spawnPoint").transform.position, Obj("Episode1 Level1 RiflePlayer").transform.position);

        // Episode 3 level 1 takes the other branch: a sniper player and camera, with neither the
        // time bar nor the minimap.
        Open(3, 1); // sniper, no time limit, no minimap
        Click(Game.OkButton);
        Assert.True(On("Episode3 Level1 SniperPlayer") && On("Episode3 Level1 SniperCam"));
        Assert.False(On("Episode3 Level1 RiflePlayer") || On("timeBar") || On("miniMap"));
    }

    [Fact]
    public void SkipCutSceneEnablesTheControls()
    {
        Open(1, 2);
        // Skipping the cut scene jumps straight to play, so the controls canvas is enabled and the
        // objective screen and cut scene path go off; this level runs without the time bar but
        // with the minimap.
        Click(Game.SkipCutScene);
        Assert.True(Obj("controlsCanvas").GetComponent<Canvas>().enabled);
        Assert.False(On("gameObjectiveScreen") || On("Episode1 Level2 cutScenePath") || On("timeBar"));
        Assert.True(On("rewardVideoBtn") && On("pauseButton") && On("miniMap"));
    }

    [Fact]
    public void TimerCountsDownRollsOverAndRunsOut()
    {
        // The limit is 1:05. After the first frame the clock reads 01:04, and after 5.5 s more it
        // reads 00:58. Forty-eight seconds later the alarm has not sounded, but one more second
        // brings it, and the remaining 10 s run the clock to 00:00.
        Open(1, 1); // 1:05
        Click(Game.OkButton);
        Assert.Equal("01:04", TextOf("timeText"));
        LevelScene.Wait(5.5f);
        Assert.Equal("00:58", TextOf("timeText"));
        LevelScene.Wait(48);
        Assert.DoesNotContain("sound alarm", reports);
        LevelScene.Wait(1);
        Assert.Contains("sound alarm", reports);
        LevelScene.Wait(10);
        // Single checks that the alarm is reported once rather than every frame, and running out
        // fails the level with the time-over text.
        Assert.Single(reports, "sound alarm");
        Assert.Contains("sound loseEffect", reports);
        Assert.True(On("levelFailScreen"));
        Assert.Equal("Time Over.", TextOf("timesUpText"));
        Assert.Equal("00:00", TextOf("timeText"));
    }

    [Fact]
    public void PauseHoldsTheGameAndResumeUndoesIt()
    {
        // With an AdMob ad available, pausing shows an AdMob interstitial, which the engine
        // reports with the unit name the level uses.
        MobileAds.hasAd = true;
        Open(1, 1);
        Click(Game.OkButton);
        Click(Game.PauseGame);
        Assert.Contains("ad AdMob interstitial interstitial-unit", reports);
        Assert.True(On("gamePauseScreen"));
        Assert.False(On("crosshair"));
        // Three seconds paused must leave the clock unchanged, and resuming must bring back the
        // crosshair and a time scale of 1.
        string time = TextOf("timeText");
        LevelScene.Wait(3);
        Assert.Equal(time, TextOf("timeText"));
        Click(Game.ResumeGame);
        Assert.False(On("gamePauseScreen"));
        Assert.True(On("crosshair"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LevelFailedLater()
    {
        Open(1, 1);
        Click(Game.OkButton);
        // LevelFailed(2) delays the fail screen: it is still off at 1.5 s and on by 2.5 s.
        Click(() => Game.LevelFailed(2));
        LevelScene.Wait(1.5f);
        Assert.False(On("levelFailScreen"));
        LevelScene.Wait(1);
        Assert.True(On("levelFailScreen"));
        Assert.False(On("TPSCanvas") || On("crosshair") || On("Episode1 Level1 EnemyContainer"));
        // A failure that is not a time-out leaves the times-up text empty, unlike the time-over
        // case.
        Assert.Equal("", TextOf("timesUpText"));
        // the timer stays stopped even at full speed
        string time = TextOf("timeText");
        // The time scale is forced back to 1, so the check shows that the timer itself stopped and
        // not just the game's clock.
        Time.timeScale = 1;
        LevelScene.Wait(2);
        Assert.Equal(time, TextOf("timeText"));
    }

    [Fact]
    public void LevelCompletedPaysAndUnlocks()
    {
        Open(1, 1);
        Click(Game.OkButton);
        // LevelCompleted(1) shows the completed screen after a delay: it is off at once and on by
        // 1.1 s. Level 1 of episode 1 pays 100 coins and raises the highest unlocked level of
        // episode 1 to 2.
        Click(() => Game.LevelCompleted(1));
        Assert.False(On("levelCompletedScreen"));
        LevelScene.Wait(1.1f);
        Assert.True(On("levelCompletedScreen") && On("nextButton"));
        Assert.False(On("crosshair") || On("TPSCanvas") || On("Episode1 Level1 RiflePlayer"));
        Assert.Equal(100, Pref("Coins"));
        Assert.Equal("Cash earned : 100", TextOf("currentEarnedCash"));
        Assert.Equal(2, Pref("EpisodeOneLevelNum"));
    }

    [Fact]
    public void NextOpensTheNextLevel()
    {
        MobileAds.hasAd = true;
        Open(1, 1);
        // Next works straight from the objective screen: it shows an interstitial and the loading
        // screen, and saves the episode choice as 1.
        Click(Game.NextButton);
        Assert.Contains("ad AdMob interstitial interstitial-unit", reports);
        Assert.True(On("loading"));
        Assert.Equal(1, Pref("EpisodeOneID"));
        LevelScene.Wait(2.1f);
        // Two loads are counted, the one from Open and the one that Next starts about two seconds
        // later; the new scene holds level 2 and no loading screen.
        Assert.Equal(2, reports.Count(r => r == "scene Level loaded"));
        Assert.True(On("Episode1 Level2"));
        Assert.False(On("Episode1 Level1") || On("loading"));
    }

    [Fact]
    public void RetryOpensTheSameLevel()
    {
        MobileAds.hasAd = true;
        Open(1, 2);
        // Retry reloads level 2 itself, which comes back to its objective screen as on a first
        // opening.
        Click(Game.RetryButton);
        Assert.Contains("ad AdMob interstitial interstitial-unit", reports);
        Assert.True(On("loading"));
        LevelScene.Wait(2.1f);
        Assert.Equal(2, reports.Count(r => r == "scene Level loaded"));
        Assert.True(On("Episode1 Level2") && On("gameObjectiveScreen"));
        Assert.False(On("loading"));
    }

    [Fact]
    public void MainMenuAndLevelListLoadTheMenu()
    {
        MobileAds.hasAd = true;
        Open(1, 1);
        // The level list and the main menu both load the menu scene after about two seconds. They
        // differ only in the WhatActive value saved first, 2 for the list and 1 for the main menu,
        // and each shows one interstitial, so two in all.
        Click(Game.LevelsButton);
        Assert.Equal(2, Pref("WhatActive"));
        Assert.True(On("loading"));
        LevelScene.Wait(2.1f);
        Assert.Equal("CanvasScene", SceneManager.GetActiveScene().name);

        Open(1, 1);
        Click(Game.MainMenuButton);
        Assert.Equal(1, Pref("WhatActive"));
        LevelScene.Wait(2.1f);
        Assert.Equal("CanvasScene", SceneManager.GetActiveScene().name);
        Assert.Equal(2, reports.Count(r => r == "ad AdMob interstitial interstitial-unit"));
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Open(1, 1);
        // Agreeing to rate saves RateGame as 3 and opens the store page built from the application
        // identifier.
        Click(Game.YesRate);
        Assert.Equal(3, Pref("RateGame"));
        Assert.Contains("url http://play.google.com/store/apps/details?id=" + Application.identifier, reports);
    }

    [Fact]
    public void SoundAndMusicToggles()
    {
        // With no saved values both toggles start off and their audio sources stay inactive.
        // Setting isOn raises onValueChanged, whose handlers save 3 for on and 0 for off and
        // switch the matching audio source.
        Open(1, 1); // nothing saved: both off
        Assert.False(Game.ambientSound.isOn || Game.ambientMusic.isOn || On("buttonAudioSource") || On("bgMusicAudioSource"));
        Click(() => Game.ambientSound.isOn = true);
        Click(() => Game.ambientMusic.isOn = true);
        Assert.Equal(3, Pref("AmbientSound"));
        Assert.Equal(3, Pref("AmbientMusic"));
        Assert.True(On("buttonAudioSource") && On("bgMusicAudioSource"));
        Click(() => Game.ambientMusic.isOn = false);
        Assert.Equal(0, Pref("AmbientMusic"));
        Assert.False(On("bgMusicAudioSource"));
    }

    [Fact]
    public void AutoFireChoiceIsKept()
    {
        Open(1, 1);
        // Opening a level with nothing saved stores 1 for auto fire; turning the toggle off saves
        // 0, and the next level reads that back, so its toggle opens off.
        Assert.Equal(1, Pref("AutoFireEnable"));
        Click(() => Game.autoMode.isOn = false);
        Assert.Equal(0, Pref("AutoFireEnable"));
        Click(Game.NextButton);
        LevelScene.Wait(2.1f);
        Assert.True(On("Episode1 Level2"));
        Assert.Equal(0, Pref("AutoFireEnable"));
        Assert.False(Game.autoMode.isOn);
    }

    [Fact]
    public void DeleteKeyWipesSavedData()
    {
        Open(1, 1);
        // Pressing Delete wipes PlayerPrefs, so the saved episode reads back as GetInt's default
        // of 0.
        Click(() => Input.PressKey(KeyCode.Delete));
        Assert.Contains("PlayerPrefs wiped", reports);
        Assert.Equal(0, Pref("Episode"));
    }

    [Fact]
    public void InterstitialsTakeTurns()
    {
        // With all three networks available, the four pauses show Unity Ads, AdMob, Chartboost and
        // then Unity Ads again, so the rotation wraps after three. The base constructor resets
        // adsCounter to 0, which fixes where the rotation starts.
        Advertisement.hasAd = MobileAds.hasAd = Chartboost.hasAd = true;
        Open(1, 1);
        for (int i = 0; i < 4; i++)
        {
            Click(Game.PauseGame);
            Click(Game.ResumeGame);
        }
        Assert.Equal(new[] { "ad Unity Ads video", "ad AdMob interstitial interstitial-unit", "ad Chartboost interstitial Default",
            "ad Unity Ads video" }, reports.Where(r => r.StartsWith("ad ")));
    }

    [Fact]
    public void RewardVideoGivesCoinsOnce()
    {
        // Unity Ads pays 100 coins at once and shows the success panel. The AdMob path pays only
        // after a second of waiting, and coins add up across openings because Open keeps
        // PlayerPrefs. With no ad anywhere, the no-ad panel shows and nothing is paid.
        Advertisement.hasAd = true;
        Open(1, 1);
        Click(Game.PlayRewardVideos);
        Assert.Equal(100, Pref("Coins"));
        Assert.True(On("inappScreen") && On("yesGameplayAd"));

        Advertisement.hasAd = false;
        MobileAds.hasAd = true;
        Open(1, 1);
        Click(Game.PlayRewardVideos);
        LevelScene.Wait(1);
        Assert.Equal(200, Pref("Coins"));
        Assert.True(On("yesGameplayAd"));

        MobileAds.hasAd = false;
        Open(1, 1);
        Click(Game.PlayRewardVideos);
        Assert.True(On("inappScreen") && On("noGameplayAd"));
        Assert.Equal(200, Pref("Coins"));
    }

    [Fact]
    public void VideoSkipsTheLevel()
    {
        Advertisement.hasAd = true;
        Open(1, 1);
        // Watching a video to skip completes the level outright and pays its reward: 100 for level
        // 1, then 150 more for level 2, taking the total from 100 to 250.
        Click(Game.SkipLevelWatchVideo);
        Assert.True(On("levelCompletedScreen"));
        Assert.False(On("gameObjectiveScreen") || On("inappScreen"));
        Assert.Equal(100, Pref("Coins"));

        Advertisement.hasAd = false;
        MobileAds.hasAd = true;
        Open(1, 2);
        Click(Game.SkipLevelWatchVideo);
        Assert.True(On("levelCompletedScreen"));
        Assert.False(On("gameObjectiveScreen"));
        Assert.Equal(250, Pref("Coins"));
    }

    [Fact]
    public void VideoDoublesTheReward()
    {
        Advertisement.hasAd = true;
        Open(1, 1);
        // The doubled reward is 200 for level 1's 100, both in coins and in the earned-cash text;
        // the AdMob path adds another 200, reaching 400.
        Click(Game.DoubleRewardVideo);
        Assert.Equal(200, Pref("Coins"));
        Assert.Equal("Cash earned : 200", TextOf("currentEarnedCash"));
        Assert.True(On("inappScreen") && On("yesDoubleReward"));

        Advertisement.hasAd = false;
        MobileAds.hasAd = true;
        Open(1, 1);
        Click(Game.DoubleRewardVideo);
        Assert.Equal(400, Pref("Coins"));
        Assert.True(On("yesDoubleReward"));
    }

    [Fact]
    public void InAppResultPanels()
    {
        string[] panels = { "unlockAll", "yesUnlockedAll", "skipLevel", "yesSkipLevel", "removeAds", "yesRemoveAds",
            "doubleReward", "yesDoubleReward", "inappFailed" };
        Open(1, 1);
        // Each click starts with all nine result panels on and must leave only its own panel on.
        // RewardedVideoFailed has null, so it turns all nine off and instead shows the store
        // screen with the no-ad panel.
        foreach (var (click, shown) in new (Action, string)[] { (Game.InappFailed, "inappFailed"),
            (Game.YesNoAdsPurchased, "yesRemoveAds"), (Game.YesUnlockAllPurchased, "yesUnlockedAll"), (Game.RewardedVideoFailed, null) })
        {
            foreach (string panel in panels) Obj(panel).SetActive(true);
            Click(click);
            foreach (string panel in panels) Assert.Equal(panel == shown, On(panel));
        }
        Assert.True(On("inappScreen") && On("noGameplayAd"));
        Click(Game.InappFailedButton);
        Assert.False(On("inappScreen") || On("noGameplayAd"));

        Obj("inappScreen").SetActive(true);
        Obj("yesGameplayAd").SetActive(true);
        // A time scale of 0.5 shows that a failed gameplay ad puts the time scale back to 1 as
        // well as closing its panels.
        Time.timeScale = 0.5f;
        Click(Game.GameplayAdFailed);
        Assert.False(On("inappScreen") || On("yesGameplayAd"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void OwnedStoreButtonIsHidden()
    {
        Open(1, 1);
        Assert.True(On("removeAdsButton"));
        // ShowAds is read when the level opens, so the saved 3 hides the remove-ads button only
        // after the next Open.
        PlayerPrefs.SetInt("ShowAds", 3); // the test's own purchase
        Open(1, 1);
        Assert.False(On("removeAdsButton"));
    }

    [Fact]
    public void ShowAndHideHelpers()
    {
        Open(1, 1);
        GameObject pause = Obj("gamePauseScreen");
        // SetTrue and SetFalse force the object's state, while ToggleObject flips it, so two
        // toggles bring it back.
        Click(() => Game.SetTrue(pause));
        Assert.True(pause.activeSelf);
        Click(() => Game.ToggleObject(pause));
        Assert.False(pause.activeSelf);
        Click(() => Game.ToggleObject(pause));
        Assert.True(pause.activeSelf);
        Click(() => Game.SetFalse(pause));
        Assert.False(pause.activeSelf);
    }
}
