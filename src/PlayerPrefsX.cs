using UnityEngine;

/// <summary>
/// PlayerPrefs with bools and bool arrays added, under the same keys.
/// </summary>
public class PlayerPrefsX : PlayerPrefs
{
    public static bool GetBool(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    /// <summary>
    /// Always returns defaultSize values: saved ones first, defaultValue for the rest.
    /// </summary>
    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
    {
        string saved = PlayerPrefs.GetString(key, "");
        bool[] values = new bool[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            values[i] = i < saved.Length ? saved[i] == '1' : defaultValue;
        }
        return values;
    }

    // Saved as one string of '1' and '0'.
    public static void SetBoolArray(string key, bool[] values)
    {
        string saved = "";
        foreach (bool value in values)
        {
            saved += value ? "1" : "0";
        }
        PlayerPrefs.SetString(key, saved);
    }
}
