/*
 * Binds a Toggle to the saved soundValue flag; each change is stored and applied to
 * AudioListener.volume through SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundUpdater : MonoBehaviour
{
    Toggle _toggle;

    void Start()
    {
        _toggle = GetComponent<Toggle>();
        _toggle.onValueChanged.AddListener(ToggleSound);
        _toggle.isOn = PlayerPrefsX.GetBool("soundValue", true);
    }

    void ToggleSound(bool isOn)
    {
        PlayerPrefsX.SetBool("soundValue", isOn);
        SoundManager.Instance.UpdateSoundStats();
    }
}
