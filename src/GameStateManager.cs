using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CoverShooter;

/// <summary>
/// Drives one level's flow from objective board to pass or fail; a single instance per scene is
/// reached through the static field set in Awake.
/// </summary>
public class GameStateManager : MonoBehaviour
{

    public static GameStateManager instance;

    #region TPS
    [Header("Canvas")]
    [Space(2)]
    public GameObject TPSCanvas;
    #endregion
    // autho mode toggle
    [Header("Game Auto Mode")]
    [Space(2)]
    public Toggle autoMode;

    [Header("Common Objects")]
    [Space(2)]
    public AudioSource buttonAudioSource;
    public AudioSource bgMusicAudioSource;
    // float var to decide the number stars to show on level complete
    private float startTimeForStars;

    [Header("Objective")]
    [Space(2)]
    // objective part calling variables..
    public GameObject gameObjectiveScreen;
    public GameObject gameObjectivePanelWithoutCutScene;
    public GameObject gameObjectivePanelWithCutScene;
    public TextTyper objectiveTextTyper;
    public TextTyper objectiveTextTyperwithOutCutScene;
    public GameObject objectiveButtonSBG;

    [Header("General Game Play")]
    [Space(2)]
    // game play canvas calls and variables..
    public GameObject pauseButton;
    public GameObject rewardVideoBtn;
    private bool useTimeLimit = false;
    public GameObject timeBar;
    public Text timeText;
    public float minutes = 0f;
    public float seconds = 59f;

    // check for the alarm when the time is about to up
    private AudioSource source;
    public AudioClip winEffect;
    public AudioClip loseEffect;
    public AudioClip alarm;
    private bool alarmCheck = false;
    
    public GameObject controlsCanvas;
    
    [Header("Pause Menu")]
    [Space(2)]
    // menu handling with pause menu
    public GameObject gamePauseScreen;
    public Toggle ambientSound;
    public Toggle ambientMusic;


    [Header("Level Completed")]
    [Space(2)]
    // menu handling with level completed and level failed
    public GameObject levelCompletedScreen;
    public GameObject gameRateScreen;
    static public int rateScreenCounter = 1;
    public int levelCash;
    public Text currentEarnedCash;
    public GameObject nextButton;
    [Header("Level Failed")]
    [Space(2)]
    public GameObject levelFailScreen;
    public Text timesUpText;

    [Header("Minimap")]
    [Space(2)]
    // minimap variables
    public GameObject miniMap;
    private bool useMinimap;

    [Header("In App Menus")]
    [Space(2)]
    // handling the in app buttons
    public GameObject inappScreen;

    public GameObject unlockAll;
    public GameObject yesUnlockedAll;
    public GameObject skipLevel;
    public GameObject yesSkipLevel;
    public GameObject removeAds;
    public GameObject yesRemoveAds;
    public GameObject doubleReward;
    public GameObject yesDoubleReward;
    public GameObject inappFailed;
    public GameObject yesGameplayAd;
    public GameObject noGameplayAd;

    // static counter for counting the ads will be shown
    static public int adsCounter = 0;
    public GameObject loadingAd;

    [Header("Local Gameplay")]
    [Space(2)]
    // game play local variabls
    private bool localGameVariables;

    [Header("Loading")]
    [Space(2)]
    // loading screen configuration
    private AsyncOperation ao;
    public GameObject loading;
    public Image loadingRadial;
    public Text loadingText;
    public string canvasSceneName = "CanvasScene";
    #region mono

    void Awake()
    {
        // Set in Awake so LevelManager.Start can call SetLevelObjective on it; a later instance
        // replaces the earlier one.
        instance = this;
    }

    void Start()
    {
        //  whether the game is using auto mode or semi auto mode
        int getAutoMode = PlayerPrefs.GetInt("AutoFireEnable", 1);
        // the toggle shows the saved choice, so Update keeps it
        autoMode.isOn = getAutoMode == 1;

        // get the audio source component
        // set objective gameobjects to be initially false
        // set time to be false
        // set pause button and reward vids to be initially false
        source = GetComponent<AudioSource>();
        // Timer, minimap, pause and reward buttons stay hidden until OkButton or SkipCutScene
        // shows the ones the level uses.
        timeBar.SetActive(false);
        objectiveButtonSBG.SetActive(false);
        rewardVideoBtn.SetActive(false);
        pauseButton.SetActive(false);
        miniMap.SetActive(false);

        // tick toggles to be initially set to the player preferences
        CheckSoundToggles();

        // check time initially
        CheckTimeInitially();

    }

    // this method is for the level objective show with a cutscene
    public void SetLevelObjectiveForCutScene(int getLevelCash, bool getUseTime, float getSeconds, float getMinutes, string getLevelObj, bool canSkipCutScene, bool useMap)
    {
        // The timer values are copied here but the countdown starts at once, since Update counts
        // down whenever useTimeLimit is set, while the board is still showing.
        gameObjectiveScreen.SetActive(true);
        // show the cut scene to be initially visible and objective on a board
        gameObjectivePanelWithCutScene.SetActive(true);

        useTimeLimit = getUseTime;
        levelCash = getLevelCash;
        seconds = getSeconds;
        minutes = getMinutes;
        useMinimap = useMap;

        // check wheter the level can be skipped or not
        if (canSkipCutScene == true)
        {
            // The start button shows three seconds in, so a skippable cutscene plays for at least
            // that long.
            Invoke("ObjShowButtonsBG", 3F);
        }

        // calling the text starter
        objectiveTextTyper.StartTexting(getLevelObj);

        // set level to the real game
        Time.timeScale = 1;
    }

    // this method will be executed when there is no cut scene present
    public void SetLevelObjective(int getLevelCash, bool getUseTime, float getSeconds, float getMinutes, string getLevelObj, bool useMap)
    {
        useTimeLimit = getUseTime;
        levelCash = getLevelCash;
        seconds = getSeconds;
        minutes = getMinutes;
        useMinimap = useMap;

        // set objective screen to visible...
        gameObjectiveScreen.SetActive(true);
        // set objective panel without cinematic to be visible
        gameObjectivePanelWithoutCutScene.SetActive(true);
        // also set the start buttoh to play to the player
        objectiveButtonSBG.SetActive(true);
        // set text typer to be started buffering 
        objectiveTextTyperwithOutCutScene.StartTexting(getLevelObj);

        Time.timeScale = 1;

    }

    // onle skip button will be visible instead of done skip level
    private void ObjShowButtonsBG()
    {
        objectiveButtonSBG.SetActive(true);
    }

    // after completion of cut scene, the skip button of cut scene will be hidden
    public void CutSceneCompleted()
    {
        objectiveButtonSBG.SetActive(true);
    }

    /// <summary>
    /// Polls reward flags set by AdsManager and clears each before granting it, so one reward is
    /// granted once even though the flag is read every frame.
    /// </summary>
    void Update()
    {
        // this will decide wheter the game has time limit or not
        if (useTimeLimit)
        {
            // Counts down at scaled time, so the near-zero time scale of pause and end screens all
            // but stops the timer.
            TimeDown();
        }

     
        
        if(AdsManager.instance != null)
        {
         
            if (AdsManager.instance.gameplayNativeReward)
            {
                AdsManager.instance.gameplayNativeReward = false;
                GoogleReawardPlayerNative();

            }

            if (AdsManager.instance.skipLevelReward)
            {
                AdsManager.instance.skipLevelReward = false;
                GoogleRewardSkipLevel();
            }

            if (AdsManager.instance.doubleReward)
            {
                AdsManager.instance.doubleReward = false;
                GoogleRewardDouble();
            }
        }

        // clear all saved preferences with the delete key
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            // Wipes every saved key, coins and episode progress included.
            PlayerPrefs.DeleteAll();
        }

        // autofire will be registered here..
        if (autoMode.isOn == true)
        {
            PlayerPrefs.SetInt("AutoFireEnable", 1);
        }
        else if (autoMode.isOn == false)
        {
            PlayerPrefs.SetInt("AutoFireEnable", 0);
        }
    }

    /// <summary>
    /// Hides the HUD, crosshair and enemies before showing the fail panel; the timer is stopped so
    /// TimeDown cannot fire TimeFailed over it.
    /// </summary>
    public void LevelFailed()
    {
        TpsCanvas(false);
        ThirdPersonCamera.instence.CrosshairSetUp(false);
        LevelManager.instance.EnemiesContainerOff();
        // set time to stable
        Time.timeScale = 0.0000001F;

        useTimeLimit = false;
        // set level failed screen to visible mode
        levelFailScreen.SetActive(true);
        // emty the times up text
        timesUpText.text = string.Empty;

    }

    // level failed invoked..
    public void LevelFailed(int time)
    {
        // Invoke goes by name to the parameterless overload after the given seconds; scaled time
        // applies, so a slowed game delays it.
        Invoke("LevelFailed", time);
    }


    public void LevelCompleted(int time)
    {
        Invoke("LevelCompleted", time);
    }

    // level completed..
    public void LevelCompleted()
    {
        // The flag is reset after use, so the Next button is hidden only for the one completion
        // that asked for it.
        if (EpEnd.DisableNextButton == true)
        {
            nextButton.SetActive(false);
            EpEnd.DisableNextButton = false;
        }
        ThirdPersonCamera.instence.CrosshairSetUp(false);
       
        TpsCanvas(false);
        LevelManager.instance.PlayerOff();
        // disable timer
        useTimeLimit = false;

        // this code will decide wheter the player should rate or not
        if (PlayerPrefs.GetInt("RateGame") < 1 && (4 % rateScreenCounter) == 1)
        {
            gameRateScreen.SetActive(true);
            rateScreenCounter = 0;
        }

        rateScreenCounter++;

        if (PlayerPrefs.GetInt("Episode") == 1)
        {

            // Unlocks the next level only when the level just played is the highest unlocked: with
            // ID 4 and LevelNum 5, LevelNum becomes 6; replaying a lower level changes nothing.
            if (PlayerPrefs.GetInt("EpisodeOneID") + 1 == PlayerPrefs.GetInt("EpisodeOneLevelNum"))
                PlayerPrefs.SetInt("EpisodeOneLevelNum", PlayerPrefs.GetInt("EpisodeOneLevelNum") + 1);

        }
        else if (PlayerPrefs.GetInt("Episode") == 2)
        {
            if (PlayerPrefs.GetInt("EpisodeTwoID") + 1 == PlayerPrefs.GetInt("EpisodeTwoLevelNum"))
                PlayerPrefs.SetInt("EpisodeTwoLevelNum", PlayerPrefs.GetInt("EpisodeTwoLevelNum") + 1);
        }
        else if (PlayerPrefs.GetInt("Episode") == 3)
        {

            if (PlayerPrefs.GetInt("EpisodeThreeID") + 1 == PlayerPrefs.GetInt("EpisodeThreeLevelNum"))
                PlayerPrefs.SetInt("EpisodeThreeLevelNum", PlayerPrefs.GetInt("EpisodeThreeLevelNum") + 1);
        }


        // increment to player preference
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + levelCash);

        currentEarnedCash.text ="Cash earned : " + levelCash;

        // set level completed screen to visible
        levelCompletedScreen.SetActive(true);

        Time.timeScale = 0.0000001F;

    }

    public void TpsCanvas(bool active)
    {
        TPSCanvas.SetActive(active);
    }

    /// <summary>
    /// Runs after a purchase succeeds; it adds twice levelCash on top of what LevelCompleted
    /// already gave, so levelCash 50 ends at 150 total, and the label shows only 100.
    /// </summary>
    public void DoubleTheReward()
    {
        inappScreen.SetActive(true);
        doubleReward.SetActive(false);

        yesDoubleReward.SetActive(true);
        int adding = levelCash * 2;
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + adding);

        currentEarnedCash.text =   "Cash earned : " + adding;


    }

    /// <summary>
    /// Same grant as DoubleTheReward, reached from Update when an ad sets AdsManager.doubleReward.
    /// </summary>
    void GoogleRewardDouble()
    {
        inappScreen.SetActive(true);
        doubleReward.SetActive(false);

        yesDoubleReward.SetActive(true);
        int adding = levelCash * 2;
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + adding);

        currentEarnedCash.text = "Cash earned : " + adding;
    }

    /// <summary>
    /// Clears any overlay first, then awards the level as completed, with coins and episode unlock.
    /// </summary>
    public void SkipTheLevel()
    {
        // skipped the level and populates the level completed screen
        gameObjectiveScreen.SetActive(false);
        levelFailScreen.SetActive(false);
        gamePauseScreen.SetActive(false);

        InappFailedButton();

        LevelCompleted();
    }

    void GoogleRewardSkipLevel()
    {
        // skipped the level and populates the level completed screen
       
        gameObjectiveScreen.SetActive(false);
        levelFailScreen.SetActive(false);
        gamePauseScreen.SetActive(false);

        InappFailedButton();

        LevelCompleted();
    }



    /// <summary>
    /// Unlike LevelFailed, time stays at normal speed and the HUD and enemies stay on behind the
    /// panel.
    /// </summary>
    public void TimeFailed()
    {
        Time.timeScale = 1F;

        useTimeLimit = false;
        // set level failed screen to visible mode
        levelFailScreen.SetActive(true);
        // emty the times up text
        timesUpText.text = "Time Over.";
        // set timer to 00:00
        timeText.text = "00:00";
    }

    /// <summary>
    /// Ads are shown before pausing; the near-zero time scale keeps the game almost still behind
    /// the menu.
    /// </summary>
    public void PauseGame()
    {

        // display ads
        DisplayAds();
        ThirdPersonCamera.instence.CrosshairSetUp(false);
        gamePauseScreen.SetActive(true);
        // set time to stable for better performance
        Time.timeScale = 0.0000001F;
        
    }

    public void StopTimer()
    {
        useTimeLimit = false;
    }

    // this button will be called after game started from the level objective board
    public void OkButton()
    {
        // required for starting the game...
        Time.timeScale = 1F;

        // decide wheter to set false of true ob game begining
        if (useTimeLimit == true)
        {
            // set timeddown active
            timeBar.SetActive(true);
        }
        else
        {
            timeBar.SetActive(false);
        }

        if(useMinimap == true)
        {
            miniMap.SetActive(true);
        }
        else
        {
            miniMap.SetActive(false);
        }
        // successfully loaded the provice at the begining that means we can spawnplayer now
        LevelManager.instance.SpawnPlayer();


        // turn visible reward videos...
        rewardVideoBtn.SetActive(true);
        // turn visible pause btn...
        pauseButton.SetActive(true);
        // since there is no cut scene
        LevelManager.instance.CutSceneCompleted();

        // close the objective screen..
        gameObjectiveScreen.SetActive(false);
    }

    //this method for the button skip cutscene only
    public void SkipCutScene()
    {
        // required for starting the game...
        Time.timeScale = 1F;
        // decide wheter to set false of true ob game begining
        if (useTimeLimit == true)
        {
            // set timeddown active
            timeBar.SetActive(true);
        }
        else
        {
            timeBar.SetActive(false);
        }

        // the minimap as the level sets it, as OkButton does
        miniMap.SetActive(useMinimap);

        rewardVideoBtn.SetActive(true);

        // turn visible pause btn...
        pauseButton.SetActive(true);
        // use the cutscene completed method to skip cut scene
        LevelManager.instance.CutSceneCompleted();
        controlsCanvas.GetComponent<Canvas>().enabled = true;
        // close the objective screen..
        gameObjectiveScreen.SetActive(false);

    }

    public void ResumeGame()
    {
        Time.timeScale = 1F;
        ThirdPersonCamera.instence.CrosshairSetUp (true);
        gamePauseScreen.SetActive(false);

    }

    public void RetryButton()
    {
        // display ads
        DisplayAds();
        ThirdPersonCamera.instence.CrosshairSetUp(true);
        loading.SetActive(true);
        Time.timeScale = 1F;

        // Time scale is set back to 1 first, since WaitForSeconds uses scaled time and would
        // barely end at the near-zero pause value.
        StartCoroutine(RetryMethod());
    }

    IEnumerator RetryMethod()
    {
        yield return new WaitForSeconds(2F);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }


    public void MainMenuButton()
    {

        // display ads
        DisplayAds();

        loading.SetActive(true);
      
        Time.timeScale = 1F;
        // WhatActive tells the menu scene which screen to open: 1 here, 2 from LevelsButton.
        PlayerPrefs.SetInt("WhatActive", 1);
        StartCoroutine(MainMenuMethod());

    }

    IEnumerator MainMenuMethod()
    {
        yield return new WaitForSeconds(2F);
        SceneManager.LoadScene(canvasSceneName);
    }

    public void LevelsButton()
    {
        // display ads
        DisplayAds();
        loading.SetActive(true);
      
        Time.timeScale = 1F;
        PlayerPrefs.SetInt("WhatActive", 2);
        StartCoroutine(LevelsMethod());
    }

  
    IEnumerator LevelsMethod()
    {
        yield return new WaitForSeconds(2F);
        SceneManager.LoadScene(canvasSceneName);
    }

    public void NextButton()
    {
        ThirdPersonCamera.instence.CrosshairSetUp(true);
        // display ads
        DisplayAds();

        // Moves the episode's current level ID on by one and reloads this scene, so LevelLoader
        // opens the next level object.
        if (PlayerPrefs.GetInt("Episode") == 1)
        {
            PlayerPrefs.SetInt("EpisodeOneID", PlayerPrefs.GetInt("EpisodeOneID") + 1);
        }
        else if (PlayerPrefs.GetInt("Episode") == 2)
        {
            PlayerPrefs.SetInt("EpisodeTwoID", PlayerPrefs.GetInt("EpisodeTwoID") + 1);
        }
        else if (PlayerPrefs.GetInt("Episode") == 3)
        {
            PlayerPrefs.SetInt("EpisodeThreeID", PlayerPrefs.GetInt("EpisodeThreeID") + 1);
        }

        loading.SetActive(true);
      
        Time.timeScale = 1F;
        StartCoroutine(NextMethod());
    }

    IEnumerator NextMethod()
    {
        yield return new WaitForSeconds(2F);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        
    }

    public void YesRate()
    {
        // 3 is the value this code uses as set; any value of 1 or more stops the rate prompt.
        PlayerPrefs.SetInt("RateGame", 3);
        Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.identifier);
    }


    #region UTILITY_METHODS

    public void SetTrue(GameObject target)
    {
        target.SetActive(true);
    }

    public void SetFalse(GameObject target)
    {
        target.SetActive(false);
    }

    public void ToggleObject(GameObject target)
    {
        target.SetActive(!target.activeSelf);
    }

    public void Set_AmbientSound()
    {
        if (ambientSound.isOn == true)
        {
            // Sound settings use 3 for on and 0 for off, as CheckSoundToggles reads them.
            PlayerPrefs.SetInt("AmbientSound", 3);
        }
        else
        {

            PlayerPrefs.SetInt("AmbientSound", 0);
        }

        buttonAudioSource.gameObject.SetActive(ambientSound.isOn);
    }

    public void Set_AmbientMusic()
    {
        if (ambientMusic.isOn == true)
        {
            PlayerPrefs.SetInt("AmbientMusic", 3);
        }
        else
        {

            PlayerPrefs.SetInt("AmbientMusic", 0);
        }

        bgMusicAudioSource.gameObject.SetActive(ambientMusic.isOn);
    }
    #endregion


    #region LOAD_TIME_SOUND_CONFIGURATION
    private void CheckSoundToggles()
    {
        if (PlayerPrefs.GetInt("AmbientSound") == 3)
        {
            ambientSound.isOn = true;


        }
        else if (PlayerPrefs.GetInt("AmbientSound") != 3)
        {
            ambientSound.isOn = false;

        }


        if (PlayerPrefs.GetInt("AmbientMusic") == 3)
        {
            ambientMusic.isOn = true;


        }
        else if (PlayerPrefs.GetInt("AmbientMusic") != 3)
        {
            ambientMusic.isOn = false;

        }
    }
    #endregion

    #region ADS_METHODS

    /// <summary>
    /// Rotates providers across calls: Unity Ads or AdMob, then AdMob, then Chartboost or AdMob.
    /// The counter is static, so the rotation continues across scene reloads, and a stored ShowAds
    /// of 3 turns all of these off.
    /// </summary>
    void DisplayAds()
    {

        if (PlayerPrefs.GetInt("ShowAds") != 3)
        {
            if (adsCounter == 0)
            {
                if (UnityEngine.Advertisements.Advertisement.IsReady())
                {
                    AdsManager.instance.ShowUnityAd();

                }
                else
                {
                    AdsManager.instance.ShowAdmobInterstitial();
                }

                adsCounter = 1;
            }
            else if (adsCounter == 1)
            {
                AdsManager.instance.ShowAdmobInterstitial();
                adsCounter = 2;
            }

            else if (adsCounter == 2)
            {
                if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
                {
                    AdsManager.instance.ShowChartboostInterstitial();
                }
                else
                {
                    AdsManager.instance.ShowAdmobInterstitial();
                }
                adsCounter = 0;

            }
        }
    }


    /// <summary>
    /// Tries Unity Ads first, then an AdMob rewarded video; the argument to
    /// ShowAdmobRewardBasedVideo picks the reward: 1 coins, 2 skip, 3 double.
    /// </summary>
    public void PlayRewardVideos()
    {
        buttonAudioSource.Play();
        // first checking if the unity ad is ready
        if (UnityEngine.Advertisements.Advertisement.IsReady() == true)
        {
            AdsManager.instance.ShowUnityRewardedVideoForGameplayCoins();
        }
        else if (AdsManager.instance.rewardBasedVideo.IsLoaded() == true)
        {
            AdsManager.instance.ShowAdmobRewardBasedVideo(1);


        }else
            RewardedVideoFailed();
    }

    /// <summary>
    /// Fixed reward of 100 coins for a gameplay video, whatever the level's cash.
    /// </summary>
    public void GetRewardedForGameplayCoins()
{
    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100);
    inappScreen.SetActive(true);
    yesGameplayAd.SetActive(true);

}

    void GoogleReawardPlayerNative()
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100);
        inappScreen.SetActive(true);
        yesGameplayAd.SetActive(true);

    }
    public void SkipLevelWatchVideo()
    {
        // check if unity ad present
        if (UnityEngine.Advertisements.Advertisement.IsReady() == true)
        {
            AdsManager.instance.ShowUnityRewardedVideoForSkipLevel();
        }
        else if (AdsManager.instance.rewardBasedVideo.IsLoaded() == true)
        {
            AdsManager.instance.ShowAdmobRewardBasedVideo(2);
        }else
            RewardedVideoFailed();

    }

    public void DoubleRewardVideo()
    {
        // check of unity ad present
        if (UnityEngine.Advertisements.Advertisement.IsReady() == true)
        {
            AdsManager.instance.ShowUnityRewardedVideoForDoubleReward();

        }
        else if (AdsManager.instance.rewardBasedVideo.IsLoaded() == true)
        {
            AdsManager.instance.ShowAdmobRewardBasedVideo(3);
        }else
            RewardedVideoFailed();
    }

    /// <summary>
    /// Purchase result panels: each method hides every other panel and shows only its own.
    /// </summary>
    public void InappFailed()
    {
        unlockAll.SetActive(false);
        yesUnlockedAll.SetActive(false);

        skipLevel.SetActive(false);
        yesSkipLevel.SetActive(false);

        removeAds.SetActive(false);
        yesRemoveAds.SetActive(false);

        doubleReward.SetActive(false);
        yesDoubleReward.SetActive(false);

        inappFailed.SetActive(true);

    }


    public void YesNoAdsPurchased()
    {
        unlockAll.SetActive(false);
        yesUnlockedAll.SetActive(false);

        skipLevel.SetActive(false);
        yesSkipLevel.SetActive(false);

        removeAds.SetActive(false);
        yesRemoveAds.SetActive(true);

        doubleReward.SetActive(false);
        yesDoubleReward.SetActive(false);

        inappFailed.SetActive(false);

    }

    public void YesUnlockAllPurchased()
    {
        unlockAll.SetActive(false);
        yesUnlockedAll.SetActive(true);

        skipLevel.SetActive(false);
        yesSkipLevel.SetActive(false);

        removeAds.SetActive(false);
        yesRemoveAds.SetActive(false);

        doubleReward.SetActive(false);
        yesDoubleReward.SetActive(false);

        inappFailed.SetActive(false);

    }

    /// <summary>
    /// Hides the whole in-app overlay and every panel on it, including the gameplay ad panels.
    /// </summary>
    public void InappFailedButton()
    {
        inappScreen.SetActive(false);

        unlockAll.SetActive(false);
        yesUnlockedAll.SetActive(false);

        skipLevel.SetActive(false);
        yesSkipLevel.SetActive(false);

        removeAds.SetActive(false);
        yesRemoveAds.SetActive(false);

        doubleReward.SetActive(false);
        yesDoubleReward.SetActive(false);

        inappFailed.SetActive(false);

        noGameplayAd.SetActive(false);
        yesGameplayAd.SetActive(false);
    }

    public void GameplayAdFailed()
    {
        inappScreen.SetActive(false);

        yesGameplayAd.SetActive(false);
        noGameplayAd.SetActive(false);

        Time.timeScale = 1F;
    }

    /// <summary>
    /// Leaves the overlay open with only the no-ad panel showing.
    /// </summary>
    public void RewardedVideoFailed()
    {
        inappScreen.SetActive(true);

        unlockAll.SetActive(false);
        yesUnlockedAll.SetActive(false);

        skipLevel.SetActive(false);
        yesSkipLevel.SetActive(false);

        removeAds.SetActive(false);
        yesRemoveAds.SetActive(false);

        doubleReward.SetActive(false);
        yesDoubleReward.SetActive(false);

        inappFailed.SetActive(false);

        noGameplayAd.SetActive(true);
    }


    #endregion

    /// <summary>
    /// A minute rolls over when seconds reach 0, back to 59. Seconds are floored for display, so
    /// 9.7 shows as 09.
    /// </summary>
    public void TimeDown()
    {
        // if the countdown reaches zero then display this....
        if (seconds <= 0)
        {
            seconds = 59F;

            // decrement the minutes...
            if (minutes >= 1)
            {
                minutes--;
            }
            else
            {
                // Counted down past zero minutes: both are held at 0, which leads to the fail
                // check below on this frame.
                minutes = 0;
                seconds = 0;
                timeText.text = minutes.ToString("f0") + ":0" + seconds.ToString("f0");
            }
        }
        else
        {
            // if time is going on..
            seconds -= Time.deltaTime;

            // set the timer format here..
            string setMinutes;
            if (minutes < 10)
            {
                setMinutes = "0" + minutes.ToString();
            }
            else
            {
                setMinutes = minutes.ToString();
            }

            string setSeconds;
            if (seconds < 10)
            {
                setSeconds = "0" + Mathf.FloorToInt(seconds).ToString();
            }
            else
            {
                setSeconds = Mathf.FloorToInt(seconds).ToString();
            }

            timeText.text = setMinutes + ":" + setSeconds;
        }


        // playing the alarm here
        if (minutes <= 0 && seconds <= 10 && !alarmCheck)
        {
            alarmCheck = true;
            source.PlayOneShot(alarm);
        }


        // show level failed method using zero time
        if (minutes <= 0 && seconds <= 0)
        {
            source.PlayOneShot(loseEffect);
            TimeFailed();
        }
    }

    // method for calculating how mush time is used to complete the level
    // this method is called initially to calculate time for setting stars to win
    private void CheckTimeInitially()
    {
        // initially have to be set to zero
        startTimeForStars = 0;

        // get initial minutes and store it in the global flow..
        if (minutes > 0)
        {
            // converted minutes to seconds......
            startTimeForStars = startTimeForStars + (minutes * 60);
        }

        // we dont have to check seconds only the added seconds...
        if (seconds > 0)
        {
            startTimeForStars = startTimeForStars + seconds;
        }

        // finally rounding it.....
        startTimeForStars = Mathf.Round(startTimeForStars);

    }

    IEnumerator LoadTheLevel(int sceneBuildIndex)
    {
        ao = SceneManager.LoadSceneAsync(sceneBuildIndex);
        while (!ao.isDone)
        {
            loadingRadial.fillAmount = ao.progress;
            loadingText.text = (int)(ao.progress * 100) + "%";
            // Async progress stops at 0.9 until activation is allowed; an exact float match is
            // used for that stop.
            if (ao.progress == 0.9f)
            {
                loadingRadial.fillAmount = 1;
                loadingText.text = "100%";
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    IEnumerator LoadTheLevel(string sceneName)
    {
                
        ao = SceneManager.LoadSceneAsync(sceneName);
        while (!ao.isDone)
        {
            loadingText.text = (int)(ao.progress * 100) + "%";
            if (ao.progress == 0.9f)
            {
                loadingText.text = "100%";
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }
    #endregion
}
