// The level scene as the editor would hold it, built on the stand-ins: Unity's part, not the game's.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using CoverShooter;

public static class LevelScene
{
    public const string Name = "Level";
    // the length of one frame, in real seconds
    public const float Frame = 0.05f;

    static readonly string[] episodeNames = { "One", "Two", "Three" };

    // The levels of each episode: cutscene (0 none, 1 skippable, 2 played to its end), sniper or
    // rifle, time limit (none when 0:00), minimap, cash and objective. The last one holds EpEnd.
    static readonly (int cutScene, bool sniper, float minutes, float seconds, bool minimap, int cash, string objective)[][] episodes =
    {
        new[] { (0, false, 1f, 5f, true, 100, "Clear the checkpoint."), (1, true, 0f, 0f, true, 150, "Take out the guards."),
                (2, false, 0f, 20f, false, 200, "Reach the truck in time.") },
        new[] { (0, true, 0f, 0f, true, 250, "Cover the convoy."), (1, false, 2f, 0f, true, 300, "Hold the bridge.") },
        new[] { (2, true, 0f, 0f, false, 350, "Find the commander."), (0, false, 0f, 45f, true, 400, "Escape the base.") },
    };

    // the scene objects of GameStateManager that are on in the editor; the other panels are off
    static readonly HashSet<string> shownAtStart = new HashSet<string> {
        "TPSCanvas", "objectiveButtonSBG", "pauseButton", "rewardVideoBtn", "timeBar", "controlsCanvas", "nextButton", "miniMap" };

    /// <summary>Saves the chosen level as the menu does: episode, the episode's ID and its highest unlocked level.</summary>
    public static void Choose(int episode, int level)
    {
        PlayerPrefs.SetInt("Episode", episode);
        PlayerPrefs.SetInt("Episode" + episodeNames[episode - 1] + "ID", level - 1);
        PlayerPrefs.SetInt("Episode" + episodeNames[episode - 1] + "LevelNum", level);
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)System.Math.Round(seconds / Frame); i > 0; i--)
            Engine.RunFrame(Frame);
    }

    public static void Build()
    {
        // made first, so its Start runs before LevelManager's
        var manager = new GameObject("GameStateManager");
        manager.AddComponent<AudioSource>();
        var state = manager.AddComponent<GameStateManager>();
        // each scene field gets an object named after it, with the component its type asks for
        foreach (var field in typeof(GameStateManager).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (field.FieldType == typeof(AudioClip))
                field.SetValue(state, new AudioClip(field.Name));
            else if (field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType))
            {
                var go = new GameObject(field.Name);
                if (field.FieldType == typeof(TextTyper)) go.AddComponent<Text>();
                if (field.FieldType == typeof(GameObject)) { go.SetActive(shownAtStart.Contains(field.Name)); field.SetValue(state, go); }
                else field.SetValue(state, go.AddComponent(field.FieldType));
            }
        }
        // the controls stay hidden behind the cutscene until it is skipped
        state.controlsCanvas.AddComponent<Canvas>().enabled = false;
        foreach (Toggle toggle in new[] { state.autoMode, state.ambientSound, state.ambientMusic })
            toggle.isOn = true;
        state.ambientSound.onValueChanged += on => state.Set_AmbientSound();
        state.ambientMusic.onValueChanged += on => state.Set_AmbientMusic();

        new GameObject("ThirdPersonCamera").AddComponent<ThirdPersonCamera>().crosshair = new GameObject("crosshair");

        var ads = new GameObject("AdsManager").AddComponent<AdsManager>();
        ads.admobInterstitialID = "interstitial-unit";
        ads.admobRewardedVideoID = "rewarded-unit";

        // the remove-ads button of the pause screen, hidden once ads are bought off
        new GameObject("removeAdsButton").AddComponent<InAppButtons>().prefName = "ShowAds";

        var loader = new GameObject("LevelLoader").AddComponent<LevelLoader>();
        loader.episodeOneLevel = Levels(1);
        loader.episodeTwoLevel = Levels(2);
        loader.episodeThreeLevel = Levels(3);
    }

    static GameObject[] Levels(int episode)
    {
        var specs = episodes[episode - 1];
        var levels = new GameObject[specs.Length];
        for (int i = 0; i < specs.Length; i++)
        {
            var s = specs[i];
            string prefix = "Episode" + episode + " Level" + (i + 1);
            levels[i] = new GameObject(prefix);
            levels[i].SetActive(false);
            GameObject Part(string name, bool on)
            {
                var go = new GameObject(prefix + " " + name);
                go.SetActive(on);
                return go;
            }
            var level = levels[i].AddComponent<LevelManager>();
            level.RifelMod = !s.sniper;
            level.SniperMod = s.sniper;
            level.PlayerCanvas = Part("PlayerCanvas", true);
            level.HudSystem = Part("HudSystem", true);
            level.EnemyContainer = Part("EnemyContainer", false);
            level.ActiveGround = Part("ActiveGround", false);
            level.DeActiveGround = Part("DeActiveGround", true);
            level.vehicles = new[] { Part("RiflePlayer", false), Part("SniperPlayer", false) };
            level.RifelCam = Part("RifelCam", false);
            level.SniperCam = Part("SniperCam", false);
            level.joyStick = Part("joyStick", false);
            level.ZoomButton = Part("ZoomButton", false);
            level.spawnPoint = Part("spawnPoint", true).transform;
            level.spawnPoint.position = new Vector3(episode * 100, 0, (i + 1) * 10);
            level.cutSceneCam = Part("cutSceneCam", true);
            level.cutScenePath = Part("cutScenePath", true);
            level.haveCutScene = s.cutScene > 0;
            level.canSkipCutScene = s.cutScene == 1;
            level.useTime = s.minutes > 0 || s.seconds > 0;
            level.minutes = s.minutes;
            level.seconds = s.seconds;
            level.useMinimap = s.minimap;
            level.levelCash = s.cash;
            level.objective = s.objective;
            if (i == specs.Length - 1) levels[i].AddComponent<EpEnd>();
        }
        return levels;
    }
}
