using UnityEngine;

public class Weapon : ScriptableObject
{
    public enum WeaponType
    {
        Gun,
        Shotgun,
        Rifle,
        Sniper
    };

    public string weaponName = string.Empty;
    public int weaponId;

    public WeaponType wpType;
    public Sprite weaponImage;
    [Range (0 , 100)] public int precission;
    [Range (0 , 100)] public int damage;

    // Las nuevas propiedades para soportar el multi armamento
    [Range (10 , 100)] public float range = 10;
    [Range (1 , 50)] public int bulletsPerLoad = 1;
    [Range (1 , 5)] public int shotsPerSecond = 1;

    [Header ("Prefab")]
    public GameObject weaponPrefab;
    public int price;
    // Variable de control para el playerpref
    public bool adquired;
}
