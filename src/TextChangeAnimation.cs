using UnityEngine;
using UnityEngine.UI;

/// <summary>Counts the number in its Text to a new value, on unscaled time.</summary>
public class TextChangeAnimation : MonoBehaviour
{
    public float duration = 1;
    int from;
    int to;
    float progress = 1;

    Text text { get { return GetComponent<Text>(); } }

    /// <summary>The number shown, or the one it is counting to.</summary>
    public int GetNume()
    {
        return progress < 1 ? to : int.Parse(text.text);
    }

    public void ChangeNum(int target)
    {
        from = GetNume();
        to = target;
        progress = 0;
    }

    void Update()
    {
        if (progress >= 1)
        {
            return;
        }
        progress = System.Math.Min(1, progress + Time.unscaledDeltaTime / duration);
        text.text = ((int)(from + (to - from) * progress)).ToString();
    }
}
