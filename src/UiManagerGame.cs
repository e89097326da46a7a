/*
 * Controls the game scene's UI: the game-over panel and the ways out of a run. ToggleGameOver
 * shows the panel and hides each object in hidesOnGameOVer, or the reverse, and Start hides the
 * panel. Each button path adds PlayerMover.coins through ScoreManager before loading a scene;
 * Escape loads the menu without adding.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UiManagerGame : MonoBehaviour
{
    public static UiManagerGame Instance;

    public GameObject gameOverPanel;
    public GameObject[] hidesOnGameOVer;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ToggleGameOver(false);
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("Menu");
        }
    }

    public void GoMenu()
    {
        ScoreManager.AddCoins(PlayerMover.coins);
        SceneManager.LoadScene("Menu");
    }

    public void RestartGame()
    {
        ScoreManager.AddCoins(PlayerMover.coins);
        SceneManager.LoadScene("Game");
    }

    public void DoubleScore()
    {
        // The first callback adds double the run's coins and the second adds the normal amount;
        // both restart the game.
        AdManager.Instance.ShowVideoRewarded(
            delegate
            {
                ScoreManager.AddCoins(PlayerMover.coins * 2);
                SceneManager.LoadScene("Game");
            },
            delegate
            {
                ScoreManager.AddCoins(PlayerMover.coins);
                SceneManager.LoadScene("Game");
            }
        );
    }

    public void ToggleGameOver(bool value)
    {
        gameOverPanel.SetActive(value);
        for (int i = 0; i < hidesOnGameOVer.Length; i++)
        {
            hidesOnGameOVer[i].SetActive(!value);
        }
    }
}
