/*
 * Spawns one random confetti prefab, 100 units above the screen top and under confettiParent, each
 * time a countdown runs out.
 */
using UnityEngine;

public class ConfettiSpawner : MonoBehaviour {
    public float spawnRate = 7f;
    public Transform confettiParent;
    public GameObject[] confettiPrefabs;
    float timeSinceLastSpawn;

    void Update() {
        timeSinceLastSpawn -= Time.deltaTime;
        if (timeSinceLastSpawn <= 0) {
            SpawnConfetti();
        }
    }

    void SpawnConfetti() {
        // The countdown starts at zero, so the first piece spawns on the first frame; with
        // spawnRate 7 the gap is 1/7 ≈ 0.14 s.
        timeSinceLastSpawn = 1f / spawnRate;
        int randomConfettiIndex = Random.Range(0, confettiPrefabs.Length);
        Vector2 pos = new Vector2(Random.Range(-Screen.width / 64f, Screen.width), Screen.height + 100f);
        Instantiate(confettiPrefabs[randomConfettiIndex], pos, Quaternion.identity, confettiParent);
    }
}
