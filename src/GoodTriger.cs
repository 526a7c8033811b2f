/*
 * Counts how many of a truck's listed goods are inside its trigger. Each time the count changes,
 * it posts "GoodChange" through the default NotificationCenter for observers to read totleGoods.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>A truck's cargo space: counts the goods still inside and posts GoodChange when the count changes.</summary>
public class GoodTriger : MonoBehaviour
{
    public GameObject[] goods;
    public int totleGoods;
    List<GameObject> inside = new List<GameObject>();

    void Start()
    {
        // All goods start inside, so the first post reports the full count.
        inside.AddRange(goods);
        Fresh();
    }

    void OnTriggerEnter(Collider other)
    {
        // Only listed goods are counted, and each one only once.
        if (System.Array.IndexOf(goods, other.gameObject) >= 0 && !inside.Contains(other.gameObject))
        {
            inside.Add(other.gameObject);
            Fresh();
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Remove returns false for colliders that are not tracked, so those colliders post
        // nothing.
        if (inside.Remove(other.gameObject))
        {
            Fresh();
        }
    }

    void Fresh()
    {
        totleGoods = inside.Count;
        NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
    }
}
