using UnityEngine;

/// <summary>Loads a spawned vehicle with randomly picked ruined cars and cargo, one to a slot.</summary>
public class CargoZoneInVehicleRandom : MonoBehaviour
{
    public GameObject[] ruinCars;
    public GameObject[] cargos;
    public Transform[] slots;

    public void CreateRandomCargo(int ruinCarCount, int cargoCount)
    {
        for (int i = 0; i < ruinCarCount + cargoCount; i++)
        {
            var from = i < ruinCarCount ? ruinCars : cargos;
            var load = Instantiate(from[Random.Range(0, from.Length)], slots[i].position, slots[i].rotation);
            load.transform.SetParent(transform);
        }
    }
}
