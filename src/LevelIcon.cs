/*
 * Either setter stores the lock flag and redraws the number, the lock image and the stars; a click
 * is ignored while the icon is locked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>One level of the level list: its number, stars and lock; a click on an open one starts it.</summary>
public class LevelIcon : MonoBehaviour, IPointerClickHandler
{
    public int level;
    public int starCount;
    public Text levelText;
    public GameObject lockImage;
    public GameObject[] stars;
    bool isLock;

    public void SetLock()
    {
        isLock = true;
        Fresh();
    }

    public void SetUnLock()
    {
        isLock = false;
        Fresh();
    }

    void Fresh()
    {
        levelText.text = level.ToString();
        lockImage.SetActive(isLock);
        for (int i = 0; i < stars.Length; i++)
        {
            // Stars below starCount are shown: with starCount 2 out of three stars, stars 0 and 1
            // appear.
            stars[i].SetActive(i < starCount);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (isLock)
        {
            return;
        }
        // The level is stored as the player's current one, then the belongscene of its level data
        // opens through the Loading scene.
        Main.Sington().GetUserData().nowlevel = level;
        Loading.LoadScene(Main.Sington().GetNowLevelData(level).belongscene, "Loading");
    }
}
