using UnityEngine;

/// <summary>A truck's crane; it answers the player only while canControl.</summary>
public class CraneControl : MonoBehaviour
{
    public bool canControl;
}
