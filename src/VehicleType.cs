using UnityEngine;

/// <summary>A vehicle the player can drive, and its crane if it has one.</summary>
public class VehicleType : MonoBehaviour
{
    public int vehicleTypeId;
    public bool canControl;
    public CraneControl targetCrane;
    public GameObject targetVehicle;

    /// <summary>Gives the driving and the crane to the player, or takes them away.</summary>
    public void ToggleVehicleType(bool drive, bool crane)
    {
        ToggleVehicleControl(drive);
        if (targetCrane != null)
        {
            targetCrane.canControl = crane;
        }
    }

    public void ToggleVehicleControl(bool control)
    {
        canControl = control;
        targetVehicle.GetComponent<RCCCarControllerV2>().enabled = control;
    }

    public Transform CameraTarget(bool crane)
    {
        return crane && targetCrane != null ? targetCrane.transform : targetVehicle.transform;
    }

    /// <summary>The vehicle in the scene of the same type as the given one (which may be a prefab).</summary>
    public static VehicleType GetVehicle(VehicleType vehicle)
    {
        return GetVehicle(vehicle.vehicleTypeId, true);
    }

    public static VehicleType GetVehicle(int vehicleTypeId, bool activeOnly)
    {
        foreach (var v in FindObjectsOfType<VehicleType>(!activeOnly))
        {
            if (v.vehicleTypeId == vehicleTypeId) return v;
        }
        return null;
    }

    public static void ClosedAllVehicle()
    {
        foreach (var v in FindObjectsOfType<VehicleType>())
        {
            v.ToggleVehicleType(false, false);
        }
    }
}
