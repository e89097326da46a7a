/*
 * Shows the saved high score, and saves and displays the run's score, rounded, whenever it exceeds
 * that value.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScore : MonoBehaviour
{
    public Text highScoreText;
    float highScore;

    void Start()
    {
        highScore = PlayerPrefsX.GetFloat("highScore", 0);
        highScoreText.text = highScore.ToString();
    }
    void Update()
    {
        // Compares against the value loaded in Start, not against the latest saved one.
        if (PlayerMover.totalScore > highScore)
        {
            PlayerPrefsX.SetFloat("highScore", Mathf.Round(PlayerMover.totalScore));
            highScoreText.text = Mathf.Round(PlayerMover.totalScore).ToString();
        }
    }
}
