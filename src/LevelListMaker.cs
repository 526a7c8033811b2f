using System.Collections.Generic;
using UnityEngine;

/// <summary>Makes the level icons, pageCountPer to a page.</summary>
public class LevelListMaker : MonoBehaviour
{
    public GameObject iconPrefab;
    public Transform content;
    public int pageCountPer = 10;

    public int GetPageCountPer()
    {
        return pageCountPer;
    }

    /// <summary>The page, from 0, that holds the level, from 1.</summary>
    public int GetLevelPage(int level)
    {
        return (level - 1) / pageCountPer;
    }

    public List<GameObject> MakeList(int count)
    {
        var icons = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            var icon = Instantiate(iconPrefab);
            icon.transform.SetParent(content);
            icons.Add(icon);
        }
        return icons;
    }
}
