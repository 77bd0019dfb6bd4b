/// <summary>
/// ArrowTower's projectile.
/// </summary>
public class Arrow : Ammo
{
}
