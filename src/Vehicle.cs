using UnityEngine;

/// <summary>
/// The garage's car: shows the weapons its upgrade data unlocks and the body of its colour.
/// </summary>
public class Vehicle : MonoBehaviour
{
    public VehicleType type;
    public SpriteRenderer body;
    /// <summary>
    /// Indexed by VehicleColor.
    /// </summary>
    public Sprite[] colorSprites;
    /// <summary>
    /// Indexed by WeaponType (the armor entry is the body's object).
    /// </summary>
    public GameObject[] weapons;

    public void Init()
    {
        UpgradeData data = Profile.Instance.GetUpgradeData(type);
        weapons[(int)WeaponType.SideGun].SetActive(data.sideGun >= 0);
        weapons[(int)WeaponType.TurretGun].SetActive(data.turretGun >= 0);
    }

    /// <summary>
    /// Pops the weapon up from a larger size back to its own.
    /// </summary>
    public void AnimateWeapon(WeaponType weaponType)
    {
        Transform weapon = weapons[(int)weaponType].transform;
        LeanTween.value(1.5f, 1f, 0.3f).setOnUpdate((float value) =>
        {
            weapon.localScale = Vector3.one * value;
        }).setEase(LeanTweenType.easeInBack).setIgnoreTimeScale(true);
    }

    public void SetColor(VehicleColor color)
    {
        body.sprite = colorSprites[(int)color];
    }
}
