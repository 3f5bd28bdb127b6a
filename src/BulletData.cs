/// <summary>
/// What a weapon gives the bullet it fires.
/// </summary>
[System.Serializable]
public class BulletData
{
    public int level;
    public BulletType bulletType;
    public float damage;
    public float speed;
}
