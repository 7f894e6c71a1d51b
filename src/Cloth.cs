/// <summary>
/// Wear state of one clothes item: its stats and the durability left.
/// </summary>
public class Cloth
{
    public ClothesItem Stats;
    public float Durability;
}
