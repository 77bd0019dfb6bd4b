/// <summary>
/// AirTower's projectile.
/// </summary>
public class Rocket : Ammo
{
}
