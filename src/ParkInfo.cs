using UnityEngine;
using UnityEngine.UI;

/// <summary>The parking progress bar; its type picks which look is shown.</summary>
public class ParkInfo : MonoBehaviour
{
    public GameObject[] types = new GameObject[0];
    public Image bar;

    public void SetType(int type)
    {
        for (int i = 0; i < types.Length; i++)
        {
            types[i].SetActive(i == type);
        }
    }

    public void SetBar(float progress)
    {
        bar.fillAmount = progress;
    }
}
