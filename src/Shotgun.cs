using UnityEngine;

/// <summary>
/// Shoots like any Gun, but each shell sends pellets bullets fanned evenly across spread degrees
/// around the aim.
/// </summary>
public class Shotgun : Gun {
    public int pellets = 5;
    public float spread = 20f;

    protected override void SpawnBullets() {
        for (int i = 0; i < pellets; i++) {
            SpawnBullet(Quaternion.Euler(0, 0, spread * ((i + 0.5f) / pellets - 0.5f)));
        }
    }
}
