/// <summary>One named view of the follow camera: how far behind and how high above its target.</summary>
[System.Serializable]
public class SmoothFollowData
{
    public string name;
    public float distance = 10;
    public float height = 5;

    public SmoothFollowData Copy()
    {
        return (SmoothFollowData)MemberwiseClone();
    }
}
