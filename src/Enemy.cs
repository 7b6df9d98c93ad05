using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float health = 100f;

    private float currentHealth;
    public int value = 5;

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = health;
    }

    public void TakeDamage(float dmg) {
        // An enemy already at zero stays until the end of the frame; further hits pay nothing.
        if (currentHealth <= 0) {
            return;
        }
        currentHealth -= dmg;
        FloatingTextController.instance.CreateFloatingText(dmg.ToString(), Camera.main.WorldToScreenPoint(transform.position));
        
        // Zero or below kills, e.g. 100 health falls to four hits of 25.
        if (currentHealth <= 0) {
            Die();
        }
    }

    void Die() {
        // Destroy takes effect at the end of the frame, so the payout below still runs.
        Destroy(gameObject);
        MoneyManager.instance.GetMoney(value);
    }
}
