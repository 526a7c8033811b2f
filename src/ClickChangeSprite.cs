using UnityEngine;
using UnityEngine.UI;

/// <summary>A button that shows one sprite while active and another while not.</summary>
public class ClickChangeSprite : MonoBehaviour
{
    public Image image;
    public Sprite activateSprite;
    public Sprite noActivateSprite;

    public void ActivateState()
    {
        image.sprite = activateSprite;
    }

    public void NoActivateState()
    {
        image.sprite = noActivateSprite;
    }
}
