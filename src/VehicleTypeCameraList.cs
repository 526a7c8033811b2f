using System;
using UnityEngine;

/// <summary>The follow camera's views for each vehicle and its crane, and whether they cull by distance.</summary>
public class VehicleTypeCameraList : MonoBehaviour
{
    [Serializable]
    public class CameraList
    {
        public int vehicleTypeId;
        public bool crane;
        public string[] cameraNames;
        public bool cull;
    }

    public CameraList[] lists;
    CameraList nowList;

    CameraList NowList { get { return nowList ?? lists[0]; } }

    public string GetCameraName(int index)
    {
        return NowList.cameraNames[index % NowList.cameraNames.Length];
    }

    /// <summary>Selects the list of that vehicle (or its crane) and names its view.</summary>
    public string GetCameraName(int index, VehicleType vehicle, bool crane)
    {
        nowList = Array.Find(lists, l => l.vehicleTypeId == vehicle.vehicleTypeId && l.crane == crane) ?? lists[0];
        return GetCameraName(index);
    }

    public void CheckCameraCullConf(CameraCullByDistanceWithLayer cull)
    {
        cull.enabled = NowList.cull;
    }
}
