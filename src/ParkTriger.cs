using UnityEngine;

/// <summary>A trigger of a ParkArea: counts the Player colliders inside it and keeps the last one.</summary>
public class ParkTriger : MonoBehaviour
{
    public int hitCount;
    public Transform target;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            hitCount++;
            target = other.transform;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            hitCount--;
            if (hitCount == 0) target = null;
        }
    }
}
