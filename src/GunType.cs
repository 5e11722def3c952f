namespace OBREVAN
{
    /// <summary>
    /// The player's guns; the value is also the gun's index in the bullet prefabs and animator.
    /// </summary>
    public enum GunType
    {
        Pistol,
        Shotgun,
        Uzi
    }
}
