/// <summary>
/// WaterTower's projectile.
/// </summary>
public class Splash : Ammo
{
}
