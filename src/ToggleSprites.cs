/*
 * Swaps this object's Image sprite to match its Toggle state on every value change.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleSprites : MonoBehaviour
{
    public Sprite inactiveSprite;
    public Sprite activeSrpite;

    Toggle _toggle;
    Image _image;

    void Awake()
    {
        _toggle = GetComponent<Toggle>();
        _image = GetComponent<Image>();

        _toggle.onValueChanged.AddListener(Toggle);
    }

    public void Toggle(bool isOn)
    {
        if (isOn)
        {
            _image.sprite = activeSrpite;
        }
        else
        {
            _image.sprite = inactiveSprite;
        }
        // Setting isOn to the value it already has raises no event, so this does not recurse.
        _toggle.isOn = isOn;
    }
}
