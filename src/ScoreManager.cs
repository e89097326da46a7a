/*
 * Keeps the coin balance in the saved countCoins value. The static methods add to or spend from it
 * and refresh the menu's coin text when a menu exists. Start overwrites the balance with 99999
 * when godmode is on.
 */
using UnityEngine;

public class ScoreManager : SingletonPrefab<ScoreManager>
{
    // Use this for initialization
    void Start()
    {
        if (CyneVik.GameConstructor.GameConstructor.Instance.godmode)
        {
            PlayerPrefsX.SetInt("countCoins", 99999);
        }
    }

    public static bool AddCoins(int _coins)
    {
        PlayerPrefsX.SetInt("countCoins", PlayerPrefsX.GetInt("countCoins", 0) + _coins);
        if (UIManagerMenu.Instance)
        {
            UIManagerMenu.Instance.coinsText.text = PlayerPrefsX.GetInt("countCoins", 0).ToString();
        }
        return true;
    }

    public static bool ClaimCoins(int _claimCoins)
    {
        int countCoins = PlayerPrefsX.GetInt("countCoins", 0);
        // Spending is all or nothing: with 50 coins, claiming 80 returns false and changes
        // nothing.
        if (countCoins >= _claimCoins)
        {
            countCoins -= _claimCoins;
            PlayerPrefsX.SetInt("countCoins", countCoins);
            if (UIManagerMenu.Instance)
            {
                UIManagerMenu.Instance.coinsText.text = PlayerPrefsX.GetInt("countCoins", 0).ToString();
            }
            return true;
        }
        else
        {
            return false;
        }
    }
}
