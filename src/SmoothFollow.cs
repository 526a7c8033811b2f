/*
 * Each late frame places the camera from the current view and the target's facing, then aims at
 * the target; an override also swaps the current view when the names match.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The follow camera: stays behind and above its target as the named view says.</summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public List<SmoothFollowData> cameras = new List<SmoothFollowData>();
    public SmoothFollowData nowFollowData;

    public void ChangeCameraByName(string cameraName)
    {
        // Find takes the first match, and an unknown name keeps the current view.
        var data = cameras.Find(c => c.name == cameraName);
        if (data != null)
        {
            nowFollowData = data;
        }
    }

    /// <summary>Replaces the view of the same name.</summary>
    public void OverrideCamera(SmoothFollowData data)
    {
        cameras.RemoveAll(c => c.name == data.name);
        cameras.Add(data);
        if (nowFollowData != null && nowFollowData.name == data.name)
        {
            nowFollowData = data;
        }
    }

    void LateUpdate()
    {
        if (!target || nowFollowData == null)
        {
            return;
        }
        // For example, a target at the origin facing +z, with distance 10 and height 5, puts the
        // camera at (0, 5, -10).
        transform.position = target.position - target.forward * nowFollowData.distance + Vector3.up * nowFollowData.height;
        transform.LookAt(target.position);
    }
}
