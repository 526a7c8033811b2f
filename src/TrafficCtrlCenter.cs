using UnityEngine;

/// <summary>The city traffic, which moves around the vehicle the player controls.</summary>
public class TrafficCtrlCenter : MonoBehaviour
{
    public Transform playerTarget;
}
