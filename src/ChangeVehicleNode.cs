/// <summary>Mission step that hands control to a vehicle, or to the player's car when none is set.</summary>
public class ChangeVehicleNode : MissionNode
{
    public VehicleType targetVehicle;
    public bool isCraneControl;
    public float cameraDelay;

    public override void MissionStart()
    {
        base.MissionStart();
        var rule = CarParkGameRule.Instance;
        rule.ChangeVehicle(targetVehicle ? targetVehicle : rule.userCar.GetComponent<VehicleType>(), isCraneControl, cameraDelay);
        MissionComplete();
        StartNextNodes();
    }
}
