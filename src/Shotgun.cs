/// <summary>
/// Shoot is overridden empty, so this gun plays no sound, spends no ammo and never reloads on an
/// empty shot.
/// </summary>
public class Shotgun : Gun {
    public override void Shoot() {
    }
}
