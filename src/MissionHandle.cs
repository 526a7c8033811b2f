using UnityEngine;

/// <summary>A level's mission: starts its nodes and hands the game rule its bus stop count and final point.</summary>
public class MissionHandle : MonoBehaviour
{
    public MissionNode[] startNodes;
    public MissionNode nowTarget;
    public int missionCount;
    public GameObject finalPoint;

    void Start()
    {
        CarParkGameRule.Instance.missionCount = missionCount;
        CarParkGameRule.Instance.finalPoint = finalPoint;
        foreach (var node in GetComponentsInChildren<MissionNode>(true))
        {
            node.MissionInit();
        }
        foreach (var node in startNodes)
        {
            node.MissionStart();
        }
    }
}
