using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds a level's settings and objects and passes them to GameStateManager at Start.
/// </summary>
public class LevelManager : MonoBehaviour {

	public static LevelManager instance;
	public bool SniperMod;
	public bool RifelMod;
	public GameObject PlayerCanvas;
	public GameObject HudSystem;
	public GameObject EnemyContainer;
	public GameObject ActiveGround;
	public GameObject DeActiveGround;

    // method for checking which player is available
    public GameObject[] vehicles;
    public GameObject RifelCam;
    public GameObject SniperCam;
    public GameObject joyStick;
    public GameObject ZoomButton;


    // spawn player part in a specfic way
    public Transform spawnPoint;

    // level complete part....

    public float minutes = 0f;
    public string objective;
    public int levelCash;

    public GameObject cutSceneCam;
    public GameObject cutScenePath;
    public bool haveCutScene;
    public bool canSkipCutScene;
    public bool useMinimap = true;

    public bool useTime = true;
    public float seconds = 59F;
    #region mono

    /// <summary>
    /// Turns off the player canvas and HUD at load; SpawnPlayer turns them on again.
    /// </summary>
    void Awake () {
        instance = this;
        // for better loading for the level just set the ingame play to be visible 
        // set unwanted ground to be invisible
        ActiveGround.SetActive(true);
        DeActiveGround.SetActive(false);
        // disabling the player canvas for better loading...
        PlayerCanvas.SetActive(false);
        HudSystem.SetActive(false);
        
	}

    void Start()
    {
        
        // hide the spawn point marker
        spawnPoint.gameObject.SetActive(false);


        // checking wheter this level has cut scene or no, accordingly set the objective to be set
        if (haveCutScene == false)
        {
            // call the method directly that cut scene has been completed
            CutSceneCompleted();
            // With no cutscene the path is hidden first and the board shows its start button at
            // once.
            GameStateManager.instance.SetLevelObjective(levelCash, useTime, seconds, 
                minutes, objective,useMinimap);
        }
        else
        {
            // get game state manager here...
            GameStateManager.instance.SetLevelObjectiveForCutScene(levelCash, useTime, seconds, 
                minutes, objective, canSkipCutScene, useMinimap);
        }
    }
    #endregion

    // this can be invoked from the game state manager to update cut scene ui..
    public void CutSceneCompleted()
    {
        // hide the track the player will folow
        cutScenePath.SetActive(false);
        
    }

    /// <summary>
    /// Index 0 is the rifle player and 1 the sniper; RifelMod wins if both are set, and nothing
    /// spawns if neither is. The saved CarID is read but never used here.
    /// </summary>
    public void SpawnPlayer()
    {

        cutSceneCam.SetActive(false);

        int getCarID = PlayerPrefs.GetInt("CarID");

        if (RifelMod)
        {
			// The spawn point's world position is written as local position, which match only when
			// the player object has no parent or its parent sits at the origin.
			vehicles[0].transform.localPosition= spawnPoint.transform.position;
			vehicles[0].transform.localRotation= spawnPoint.transform.rotation;
            vehicles[0].SetActive(true);
         
            PlayerCanvas.SetActive(true);
            RifelCam.SetActive(true);
            HudSystem.SetActive(true);
            EnemyContainer.SetActive(true);

            joyStick.SetActive(true);
            ZoomButton.SetActive(true);
        }
        else if (SniperMod)
        {
			vehicles[1].transform.localPosition= spawnPoint.transform.position;
			vehicles[1].transform.localRotation= spawnPoint.transform.rotation;
            vehicles[1].SetActive(true);
          
            PlayerCanvas.SetActive(true);
            SniperCam.SetActive(true);
            HudSystem.SetActive(true);
            EnemyContainer.SetActive(true);

            joyStick.SetActive(true);
            ZoomButton.SetActive(true);
        }
    }


    public void EnemiesContainerOff()
    {
        EnemyContainer.SetActive(false);
    }

    public void PlayerOff()
    {
        if (RifelMod)
        {
            vehicles[0].SetActive(false);


        }
        else if (SniperMod)
        {
            vehicles[1].SetActive(false);

        }
    }
}
