using UnityEngine;

public static class TimeManager
{
    /// <summary>The engine's time scale: 0 stops the level, 1 is normal speed.</summary>
    public static float scale { get { return Time.timeScale; } set { Time.timeScale = value; } }
}
