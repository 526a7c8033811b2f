using System.Collections.Generic;
using UnityEngine;

/// <summary>A truck's cargo zone; every one in the scene is listed in truckCargoZoneList.</summary>
public class CargoZoneInVehicle : MonoBehaviour
{
    public static List<CargoZoneInVehicle> truckCargoZoneList = new List<CargoZoneInVehicle>();

    void Awake()
    {
        truckCargoZoneList.Add(this);
    }

    void OnDestroy()
    {
        truckCargoZoneList.Remove(this);
    }
}
