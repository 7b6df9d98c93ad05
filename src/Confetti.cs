/*
 * Drops a confetti piece downward at speed per second and removes it after 60 seconds.
 */
using UnityEngine;

public class Confetti : MonoBehaviour {
    public float speed = 5f;

    void Start() {
        Destroy(gameObject, 60f);
    }

    void Update() {
        transform.Translate(Vector3.down * speed * Time.deltaTime);
    }
}
