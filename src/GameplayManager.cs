/*
 * Handles leaving a run from the game scene. Each button path adds the run's
 * PlayerMover.totalScore, truncated to an int, to the saved countCoins and then loads a scene.
 * Escape or Home in the Game scene goes to Menu without adding anything. DoubleScore shows an ad,
 * and its callback adds double the score.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class GameplayManager : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Home))
        {
            if (SceneManager.GetActiveScene().name == "Game")
            {
                SceneManager.LoadScene("Menu");
            }
        }
    }

    public void GoToGarage()
    {
        // Banks the run's score into the coin balance, truncated to whole coins, before the scene
        // changes.
        int totalCoins = PlayerPrefs.GetInt("countCoins") + (int)PlayerMover.totalScore;
        PlayerPrefs.SetInt("countCoins", totalCoins);
        SceneManager.LoadScene("Menu");
    }

    public void RestartGame()
    {
        int totalCoins = PlayerPrefs.GetInt("countCoins") + (int)PlayerMover.totalScore;
        PlayerPrefs.SetInt("countCoins", totalCoins);
        SceneManager.LoadScene("Game");
    }

    public void DoubleScore()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackContinueHandler;
        string myPlacementID = "defaultZone";

        // With no ad ready, the score is added once and the game restarts, as in RestartGame.
        if (Advertisement.IsReady(myPlacementID))
        {
            Advertisement.Show(myPlacementID, options);
        }
        else
        {
            int totalCoins = PlayerPrefs.GetInt("countCoins") + (int)PlayerMover.totalScore;
            PlayerPrefs.SetInt("countCoins", totalCoins);
            SceneManager.LoadScene("Game");
        }
    }

    void AdCallbackContinueHandler(ShowResult result)
    {
        // Only a finished ad adds coins; any other result leaves the coins and the scene
        // unchanged.
        switch (result)
        {
            case ShowResult.Finished:
                // The score is doubled in place, so 12.7 becomes 25.4 and 25 coins are added.
                PlayerMover.totalScore = PlayerMover.totalScore * 2;
                int totalCoins = PlayerPrefs.GetInt("countCoins") + (int)PlayerMover.totalScore;
                PlayerPrefs.SetInt("countCoins", totalCoins);
                SceneManager.LoadScene("Game");
                break;
        }
    }
}
