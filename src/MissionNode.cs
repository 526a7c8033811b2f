using UnityEngine;

/// <summary>One step of a level's mission; a ParkArea on its object completes it with ParkOK.</summary>
public class MissionNode : MonoBehaviour
{
    public MissionNode[] nextNodes = new MissionNode[0];
    public int ruinCarCount;
    public int cargoCount;
    public bool isStart;
    public bool isComplete;

    public virtual void MissionInit()
    {
        isStart = false;
        isComplete = false;
    }

    /// <summary>A step with a park area becomes the target the player heads for.</summary>
    public virtual void MissionStart()
    {
        isStart = true;
        if (GetComponent<ParkArea>() != null)
        {
            GetComponentInParent<MissionHandle>().nowTarget = this;
        }
    }

    public virtual void MissionComplete()
    {
        isComplete = true;
    }

    public void StartNextNodes()
    {
        foreach (var node in nextNodes)
        {
            node.MissionStart();
        }
    }

    void ParkOK(GameObject vehicle)
    {
        MissionComplete();
        StartNextNodes();
    }
}
