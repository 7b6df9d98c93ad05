/*
 * Fires one weapon from mouse input, using stats from the Weapon asset found by id. Automatic
 * weapons fire while the button is held and others once per press, both limited by nextFire. An
 * empty magazine turns a shot into a reload, and R reloads a partly spent one. Reload is a
 * coroutine that sets reloading for reloadTime seconds, which blocks shooting here and weapon
 * switching in WeaponHolder. Bullets spawn under the Junk object along the weapon holder's right
 * axis, mirrored when the player faces left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gun : MonoBehaviour {
    public GameObject bulletPrefab;
    public AudioClip shotSound;
    public AudioClip reloadSound;
    public int id = 1;
    Transform firePoint;
    int currentAmmo;
    float nextFire;
    [HideInInspector] public bool reloading;
    Transform junkParent;
    GameObject weaponHolder;
    Weapon weapon;
    Player player;
    AudioSource audioSource;

    void Start() {
        weapon = Inventory.instance.FindWeaponByID(id);
        firePoint = transform.GetChild(0).transform;
        junkParent = GameObject.FindGameObjectWithTag("Junk").transform;
        weaponHolder = FindObjectOfType<WeaponHolder>().gameObject;
        player = FindObjectOfType<Player>();
        audioSource = GetComponent<AudioSource>();

        currentAmmo = weapon.magCapacity;
    }

    void Update() {
        if (GameManager.gameEnded || GameManager.gamePaused) {
            return;
        }
        if (Input.GetMouseButton(0) && canShoot() && weapon.automatic && !reloading) {
            Shoot();
        } else if (Input.GetMouseButtonDown(0) && canShoot() && !weapon.automatic && !reloading) {
            Shoot();
        }

        if (Input.GetKeyDown(KeyCode.R) && !reloading && currentAmmo < weapon.magCapacity) {
            StartCoroutine(Reload());
        }
    }

    public virtual void Shoot() {
        if (currentAmmo <= 0) {
            StartCoroutine(Reload());
            return;
        }
        audioSource.clip = shotSound;
        audioSource.Play();
        SpawnBullets();
        // fireRate acts as seconds between shots: with 0.2, the next shot is allowed once
        // Time.time passes now + 0.2.
        nextFire = Time.time + weapon.fireRate;
        currentAmmo--;
    }

    protected virtual void SpawnBullets() {
        SpawnBullet(Quaternion.identity);
    }

    /// <summary>
    /// Sends one bullet from the fire point along the aim turned by spread.
    /// </summary>
    protected void SpawnBullet(Quaternion spread) {
        GameObject bullet = Instantiate(bulletPrefab, firePoint.position, new Quaternion(0f, 0f, 0f, 0f), junkParent);
        RotateBullet(bullet);
          Bullet bulletComponent = bullet.GetComponent<Bullet>();
          bulletComponent.weapon = weapon;
        // When facing left, WeaponHolder builds its angle from the reversed mouse offset, so its
        // right axis points away from the mouse and is negated below.
        Vector3 forward = spread * weaponHolder.transform.right;
          if (player.facingRight) {
            bulletComponent.SetDirection(forward.normalized);
          } else if (!player.facingRight) {
            bulletComponent.SetDirection(-forward.normalized);
            }
    }

    void RotateBullet(GameObject bulletGO) {
        bulletGO.transform.rotation = weaponHolder.transform.rotation;
        if (!player.facingRight) {
            bulletGO.transform.localScale *= -1f;
        }
    }

    IEnumerator Reload() {
        reloading = true;
        audioSource.clip = reloadSound;
        audioSource.Play();
        yield return new WaitForSeconds(weapon.reloadTime);
        currentAmmo = weapon.magCapacity;
        reloading = false;
    }

    bool canShoot() {
        if (Time.time > nextFire) {
            return true;
        }
        return false;
    }
}
