using System;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public AudioClip[] enemyHitSounds;
    public AudioClip[] groundHitSounds;
    private Vector3 dir;
    [HideInInspector]
    public Weapon weapon;
    private Vector3 startPos;
    private float lifeTime;

    void Start()
    {
        startPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // weapon must be set before the first frame, and dir stays zero until SetDirection is
        // called. dir is already a world direction, so it is not turned by the bullet's rotation.
        transform.Translate(dir * weapon.bulletSpeed * Time.deltaTime, Space.World);

        // Range is measured from the spawn point recorded in Start.
        if (Vector3.Distance(startPos, transform.position) > weapon.range)
        {
            Destroy(gameObject);
        }

        // Bullets that never cover their range are removed after 5 seconds.
        if (lifeTime > 5)
        {
            Destroy(gameObject);
        }

        lifeTime += Time.deltaTime;
    }

    public void SetDirection(Vector3 direction)
    {
        dir = direction;
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Ground")
        {
            int random = UnityEngine.Random.Range(0, groundHitSounds.Length);
            AudioSource.PlayClipAtPoint(groundHitSounds[random], Camera.main.transform.position, 0.1f);
            
            Destroy(gameObject);
        }
        else if (collider.tag == "Enemy")
        {
            int random = UnityEngine.Random.Range(0, enemyHitSounds.Length);
            AudioSource.PlayClipAtPoint(enemyHitSounds[random], Camera.main.transform.position, 0.2f);
            
            // Anything tagged Enemy must carry an Enemy component.
            Enemy enemy = collider.GetComponent<Enemy>();
            enemy.TakeDamage(weapon.damage);
            Destroy(gameObject);
        }
    }
}
