using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A named show/hide animation of its object's scale on unscaled time, so it also plays while the
/// level is stopped. The static calls act on every UITween of that name.
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName = "";
    public float duration = 0.5f;
    /// <summary>0 hidden, 1 shown.</summary>
    public float value;
    public UnityEvent OnOver = new UnityEvent();
    int direction;

    void Awake() { Apply(value); }

    public void Show() { direction = 1; }

    public void Hide() { direction = -1; }

    /// <summary>Back to the start of Show.</summary>
    public void SetShow() { Set(0); }

    void Set(float v)
    {
        direction = 0;
        Apply(v);
    }

    void Update()
    {
        if (direction == 0)
        {
            return;
        }
        Apply(value + direction * Time.unscaledDeltaTime / duration);
        if (value == 0 || value == 1)
        {
            direction = 0;
            OnOver.Invoke();
        }
    }

    void Apply(float v)
    {
        value = System.Math.Clamp(v, 0, 1);
        transform.localScale = Vector3.one * value;
    }

    static void Each(string name, System.Action<UITween> act)
    {
        foreach (var tween in FindObjectsOfType<UITween>(true))
        {
            if (tween.tweenName == name) act(tween);
        }
    }

    public static void ShowTween(string name) { Each(name, t => t.Show()); }
    public static void HideTween(string name) { Each(name, t => t.Hide()); }
    public static void SetTweenShow(string name) { Each(name, t => t.Set(0)); }
    /// <summary>At once at the end of Hide.</summary>
    public static void SetTweenHide(string name) { Each(name, t => t.Set(0)); }
    /// <summary>At once at the end of Show.</summary>
    public static void SetTweenTarget(string name) { Each(name, t => t.Set(1)); }
}
