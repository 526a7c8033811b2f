/*
 * A mission node that hides its view on init and, 0.1 seconds after start, puts a vehicle at its
 * own spot before completing and starting the next nodes. Without targetVehicle it uses the user's
 * car, spawning it from resources and registering it if none exists. With targetVehicle it reuses
 * an existing vehicle of that type id, or instantiates one with random cargo. In free mode a found
 * vehicle goes to a random position instead of this spot.
 */
using UnityEngine;
using ExtensityMethodLibrary;

public class SetCarPositionNode : MissionNode {


	public GameObject view;
	public VehicleType targetVehicle;
	public float vehicleMinUpOffset = 1;

	public override void MissionInit() {
		view.SetActive(false);
		base.MissionInit();
	}
	public override void MissionStart() {
		base.MissionStart();
		// Invoked by name, so renaming SetCarPosition breaks this delayed call silently.
		Invoke("SetCarPosition", 0.1f);
	}

	void SetCarPosition() {
		// Raises this spot to at least vehicleMinUpOffset before it is used to place or spawn a vehicle.
		transform.position = transform.position.SetY(Mathf.Max(transform.position.y, vehicleMinUpOffset));
		GameObject v_obj = null;
		VehicleType v_vehicle = null;
		if(targetVehicle == null) {
			if(CarParkGameRule.Instance.userCar == null) {
				// Registering the spawned car as userCar lets later nodes reuse it instead of
				// spawning again.
				v_obj = (GameObject)GameObject.Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowcar), transform.position, transform.rotation);
				CarParkGameRule.Instance.userCar = v_obj.GetComponent<RCCCarControllerV2>();
				v_vehicle = v_obj.GetComponent<VehicleType>();
				v_vehicle.ToggleVehicleType(false, false);
			} else {
				v_obj = CarParkGameRule.Instance.userCar.gameObject;
			}
		} else {
			v_vehicle = VehicleType.GetVehicle(targetVehicle.vehicleTypeId, true);

			if(v_vehicle != null) {
				v_obj = v_vehicle.gameObject;
			}
			
			if(v_obj == null) {
				v_obj = Instantiate(targetVehicle.gameObject, transform.position, transform.rotation);
				VehicleType v_type = v_obj.GetComponent<VehicleType>();
				v_type.ToggleVehicleType(false, false);
				CargoZoneInVehicleRandom v_cargoRandom = v_obj.GetComponentInChildren<CargoZoneInVehicleRandom>();
				if(v_cargoRandom != null) {
					v_cargoRandom.CreateRandomCargo(ruinCarCount, cargoCount);
				}
				// Clearing the reference skips the placement below, since the new vehicle already
				// spawned at this spot.
				v_obj = null;
			}
			
		}


		if(v_obj != null) {
			if(ModeInfo.GetSington().IsInFreeMode()) {
				CarParkGameRule.Instance.freePoisitionM.SetRandomPosition(v_obj.transform);
			} else {
				v_obj.transform.position = transform.position;
				v_obj.transform.eulerAngles = transform.eulerAngles;
			}
		}



		// Completion runs in every branch, whether a vehicle was found, spawned or neither.
		MissionComplete();
	}

	public override void MissionComplete() {
		base.MissionComplete();
		base.StartNextNodes();
	}
}
