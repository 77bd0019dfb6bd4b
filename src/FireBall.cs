/// <summary>
/// FlameTower's projectile.
/// </summary>
public class FireBall : Ammo
{
}
