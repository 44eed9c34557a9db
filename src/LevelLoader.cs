using UnityEngine;

/// <summary>
/// Turns on one level object per episode: the saved episode ID, a 0-based index, or the 1-based
/// levelNumber in testing mode.
/// </summary>
public class LevelLoader : MonoBehaviour {


    public GameObject[] episodeOneLevel;
    public GameObject[] episodeTwoLevel;
    public GameObject[] episodeThreeLevel;

    public bool testingGame;
    public int levelNumber;

	// Use this for initialization
	void Awake () {

		if(PlayerPrefs.GetInt("Episode") == 1)
        {
            // if testing game is set to false..
            if (testingGame == false)
            {
                // then it should get the level number since the game is one episode one...
                episodeOneLevel[PlayerPrefs.GetInt("EpisodeOneID")].SetActive(true);
            }
            else
            {
                episodeOneLevel[levelNumber - 1].SetActive(true);
            }
            
            
        }
        else if (PlayerPrefs.GetInt("Episode") == 2)
        {
            if (testingGame == false)
                episodeTwoLevel[PlayerPrefs.GetInt("EpisodeTwoID")].SetActive(true);
            else
                episodeTwoLevel[levelNumber - 1].SetActive(true);


        }
        else if (PlayerPrefs.GetInt("Episode") == 3)
        {
            if (testingGame == false)
                episodeThreeLevel[PlayerPrefs.GetInt("EpisodeThreeID")].SetActive(true);
            else
                episodeThreeLevel[levelNumber - 1].SetActive(true);
        }
	}
	

}
