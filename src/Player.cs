/*
 * Moves a 2D player from keyboard input, turns it toward the mouse and kills it on hazards.
 * Horizontal keys add velocity each frame, halved in the air, and Space jumps only when grounded.
 * Facing flips the face sprite and the weapon holder's x scale, and Gun and WeaponHolder read
 * facingRight to mirror aiming. Death plays a sound, sets GameManager's ended flag, shows its
 * death screen and leaves particles under Junk.
 */
using UnityEngine;

public class Player : MonoBehaviour {
    public GameObject deathParticlesPrefab;
    public LayerMask groundLayer;
    public AudioClip[] jumpSounds;
    public AudioClip[] deathSounds;
    Rigidbody2D rb;
    GameObject weapon;
    GameObject weaponHolder;
    Transform playerFace;
    Transform junkParent;
    AudioSource audioSource;
    public float speed = 5f;
    public float jumpForce = 5f;
    public float jumpRadius = 0.2f;
    /// <summary>
    /// Filled in Start from children 1 to 3; child 0 holds the face sprite.
    /// </summary>
    Transform[] groundPoints = new Transform[3];
    public bool facingRight = true;

    void Start() {
        rb = GetComponent<Rigidbody2D>();
        weaponHolder = FindObjectOfType<WeaponHolder>().gameObject;
        playerFace = transform.GetChild(0).GetChild(0);
        groundPoints[0] = transform.GetChild(1).transform;
        groundPoints[1] = transform.GetChild(2).transform;
        groundPoints[2] = transform.GetChild(3).transform;
        junkParent = GameObject.FindWithTag("Junk").transform;
        audioSource = GetComponent<AudioSource>();

        // Both flags are static and could carry over from the previous scene, so they are cleared
        // here too.
        GameManager.gameEnded = false;
        GameManager.gamePaused = false;
    }

    void Update() {
        if (GameManager.gameEnded || GameManager.gamePaused) {
            return;
        }
        HandleMovement();
        HandleFlipping();
    }

    void OnTriggerEnter2D(Collider2D collider) {
        if (collider.tag == "Death Collider") {
            Die();
        }
    }

    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.collider.tag == "Enemy") {
            Die();
        }
    }

    void Die() {
        int deathSoundIndex = Random.Range(0, deathSounds.Length);
        AudioSource.PlayClipAtPoint(deathSounds[deathSoundIndex], Camera.main.transform.position, 0.5f);
        GameManager.gameEnded = true;
        // Destroy takes effect at the end of the frame, so transform can still be read to place
        // the particles.
        Destroy(gameObject);
        GameObject particles = Instantiate(deathParticlesPrefab, transform.position, transform.rotation, junkParent);
        Destroy(particles, 5f);
        GameManager.instance.LevelFailed();
    }

    void HandleMovement() {
        if (Input.GetKey(KeyCode.A)) {
            if (isGrounded()) {
                // Velocity is added each frame, so holding the key accelerates at speed units per
                // second squared, e.g. 5, and 2.5 in the air.
                rb.velocity += Vector2.left * speed * Time.deltaTime;
            } else {
                rb.velocity += Vector2.left * (speed / 2) * Time.deltaTime;
            }
        }
        if (Input.GetKey(KeyCode.D)) {
            if (isGrounded()) {
                rb.velocity += Vector2.right * speed * Time.deltaTime;
            } else {
                rb.velocity += Vector2.right * (speed / 2) * Time.deltaTime;
            }
        }
        if (Input.GetKeyDown(KeyCode.Space)) {
            Jump();
        }
    }

    void HandleFlipping() {
        Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if ((mouseWorldPos.x < transform.position.x && facingRight) || (mouseWorldPos.x > transform.position.x && !facingRight)) {
            Vector3 equippedScale = weaponHolder.transform.localScale;
            if (facingRight) {
                // Facing left negates the current x scale and facing right resets it to 1, so the
                // holder must start at scale 1.
                equippedScale.x *= -1;
            } else if (!facingRight) {
                equippedScale.x = 1;
            }
            weaponHolder.transform.localScale = equippedScale;
            playerFace.GetComponent<SpriteRenderer>().flipX = !playerFace.GetComponent<SpriteRenderer>().flipX;
            facingRight = !facingRight;
        }
    }

    void Jump() {
        if (isGrounded()) {
            // jumpForce is added to vertical velocity in one step, not as a per-frame
            // acceleration.
            rb.velocity += Vector2.up * jumpForce;
            int jumpSoundIndex = Random.Range(0, jumpSounds.Length);
            audioSource.clip = jumpSounds[jumpSoundIndex];
            audioSource.Play();
        }
    }

    bool isGrounded() {
        // The player counts as grounded only while not rising, so a jump can't repeat during its
        // upward arc. Any collider on groundLayer, other than the player itself, near one of the
        // three points is enough.
        if (rb.velocity.y <= 0) {
            foreach (Transform groundPoint in groundPoints) {
                Collider2D[] colliders = Physics2D.OverlapCircleAll(groundPoint.position, jumpRadius, groundLayer);
                for (int i = 0; i < colliders.Length; i++) {
                    if (colliders[i].gameObject != gameObject) {
                        return true;
                    }
                }
            }
        }
        return false;
    }
}
