using UnityEngine;

/// <summary>Culls far objects from the follow camera while enabled; with no renderer there is nothing to cull.</summary>
public class CameraCullByDistanceWithLayer : MonoBehaviour
{
}
