using UnityEngine;

/// <summary>The garage: the cars on show and the one picked, whose Key names its "Bus/" prefab.</summary>
public class Garage : MonoBehaviour
{
    [System.Serializable]
    public class Car
    {
        public string Key;
    }

    public static Garage garage;
    public Car[] cars;
    public int nowCar;

    void Awake()
    {
        garage = this;
    }

    public Car GetNowCar()
    {
        return cars[nowCar];
    }
}
