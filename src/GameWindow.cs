/// <summary>
/// Names each garage window; GetWindow matches windows on it.
/// </summary>
public enum GameWindow
{
    Shop,
    Setting,
    LevelSelect,
    DailyBonus,
    Help
}
