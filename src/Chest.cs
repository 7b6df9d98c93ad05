/*
 * Pays out a chest's value once when the player touches it, plays the open sound, hides its first
 * child, and removes the chest three seconds later.
 */
using UnityEngine;

public class Chest : MonoBehaviour
{
    public AudioClip openSound;
    private AudioSource audioSource;

    private bool opened;
    public int value = 250;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D collider) {
        if (collider.tag == "Player" && !opened) {
            Open();
        }
    }

    void Open()
    {
        opened = true;
        audioSource.clip = openSound;
        audioSource.Play();
        transform.GetChild(0).gameObject.SetActive(false);
        MoneyManager.instance.GetMoney(value);
        // The delay lets the open sound finish, and opened blocks any repeat payout in the
        // meantime.
        Destroy(gameObject, 3);
    }
}
