using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using ChartboostSDK;
using Xunit;

// the engine's state is static, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens a level of the example's scene with no saved data and no ads, as the start does.</summary>
public abstract class LevelTest : IDisposable
{
    protected readonly List<string> reports = new List<string>();

    protected LevelTest()
    {
        PlayerPrefs.DeleteAll();
        Advertisement.hasAd = MobileAds.hasAd = Chartboost.hasAd = false;
        GameStateManager.rateScreenCounter = 1;
        GameStateManager.adsCounter = 0;
        EpEnd.DisableNextButton = false;
        Time.timeScale = 1;
        SceneManager.Register(LevelScene.Name, LevelScene.Build);
        Engine.Reported += reports.Add;
    }

    public void Dispose() => Engine.Reported -= reports.Add;

    protected static GameStateManager Game => GameStateManager.instance;

    protected static void Open(int episode, int level)
    {
        LevelScene.Choose(episode, level);
        SceneManager.LoadScene(LevelScene.Name);
        Frame();
    }

    protected static void Frame() => Engine.RunFrame(LevelScene.Frame);

    // a button's click, then a frame, as the start does it
    protected static void Click(Action click)
    {
        click();
        Frame();
    }

    protected static GameObject Obj(string name) => SceneManager.GetActiveScene().GetRootGameObjects().First(o => o.name == name);
    protected static bool On(string name) => Obj(name).activeSelf;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
}
