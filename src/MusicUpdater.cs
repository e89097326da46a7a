/*
 * Binds a Toggle to the saved musicValue flag and reapplies the music volume on each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicUpdater : MonoBehaviour
{
    Toggle toggle;
    void Start()
    {

        toggle = GetComponent<Toggle>();
        if (toggle == null)
        {
            return;
        }

        toggle.onValueChanged.AddListener(ToggleSound);
        // Set after AddListener, so a differing value also runs ToggleSound.
        toggle.isOn = PlayerPrefsX.GetBool("musicValue", true);
    }

    void ToggleSound(bool isOn)
    {
        PlayerPrefsX.SetBool("musicValue", isOn);
        MusicManager.Instance.UpdateMusicStatus();
    }
}
