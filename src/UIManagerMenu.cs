/*
 * Drives the menu's car selection and car shop. Start loads the selected index and the saved
 * unlock array, sized to the car list, and fills the coin and high-score texts. UpdateUiCarStatus
 * then shows the car with either a buy button or an enabled play button. PrevCar and NextCar move
 * the index within the list and save it. BuyCar spends coins through ScoreManager and saves the
 * unlock.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManagerMenu : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; ScoreManager checks it before updating coinsText.
    /// </summary>
    public static UIManagerMenu Instance;
    public GameObject lockGameObject;
    public Button buyButton;
    public Text buyButtonText;
    public Image playerCarSprite;
    public Button playButton;
    public Text coinsText;
    public Text highScoreText;

    int selectedCarPlayer;
    bool[] unlockedCarList;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        selectedCarPlayer = PlayerPrefsX.GetInt("selectedPlayerCarNumber", 0);
        unlockedCarList = PlayerPrefsX.GetBoolArray("unlockedListCars", false, CyneVik.GameConstructor.GameConstructor.Instance.playerCars.Length);
        // Car 0 is forced unlocked and saved, so a new player always has a playable car.
        unlockedCarList[0] = true;
        PlayerPrefsX.SetBoolArray("unlockedListCars", unlockedCarList);
        coinsText.text = PlayerPrefsX.GetInt("countCoins", 0).ToString();
        highScoreText.text = PlayerPrefsX.GetFloat("highScore", 0).ToString();
        UpdateUiCarStatus();
    }

    void UpdateUiCarStatus()
    {
        playerCarSprite.sprite = CyneVik.GameConstructor.GameConstructor.Instance.playerCars[selectedCarPlayer];
        if (IsLockedCar())
        {
            lockGameObject.SetActive(true);
            buyButtonText.text = "Buy: " + CyneVik.GameConstructor.GameConstructor.Instance.costPlayerCars[selectedCarPlayer];
            // Listeners are cleared first so that repeated refreshes do not stack several BuyCar
            // calls on one click.
            buyButton.onClick.RemoveAllListeners();
            buyButton.onClick.AddListener(BuyCar);
            buyButton.gameObject.SetActive(true);
            playButton.interactable = false;
        }
        else
        {
            lockGameObject.SetActive(false);
            buyButton.onClick.RemoveAllListeners();
            buyButton.gameObject.SetActive(false);
            playButton.interactable = true;
        }
    }

    bool IsLockedCar()
    {
        return !unlockedCarList[selectedCarPlayer];
    }

    void BuyCar()
    {
        // The cost is read by the same index as the sprite, so costPlayerCars has to line up with
        // playerCars.
        int playerCarCost = CyneVik.GameConstructor.GameConstructor.Instance.costPlayerCars[selectedCarPlayer];
        if (ScoreManager.ClaimCoins(playerCarCost))
        {
            unlockedCarList[selectedCarPlayer] = true;
            PlayerPrefsX.SetBoolArray("unlockedListCars", unlockedCarList);
            UpdateUiCarStatus();
        }
        else
        {
            print("Not have money");
        }
    }

    public void PlayGame()
    {
        SceneManager.LoadScene("Game");
    }

    public void PrevCar()
    {
        // Clamps rather than wraps: PrevCar on car 0 stays on 0 and saves it again.
        selectedCarPlayer--;
        if (selectedCarPlayer < 0)
        {
            selectedCarPlayer = 0;
        }
        PlayerPrefsX.SetInt("selectedPlayerCarNumber", selectedCarPlayer);
        UpdateUiCarStatus();
    }

    public void NextCar()
    {
        selectedCarPlayer++;
        // With 4 cars, NextCar from index 3 stays on 3.
        if (selectedCarPlayer >= CyneVik.GameConstructor.GameConstructor.Instance.playerCars.Length)
        {
            selectedCarPlayer = CyneVik.GameConstructor.GameConstructor.Instance.playerCars.Length - 1;
        }
        PlayerPrefsX.SetInt("selectedPlayerCarNumber", selectedCarPlayer);
        UpdateUiCarStatus();
    }
}
