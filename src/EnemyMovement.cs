/*
 * Patrols an enemy sideways between two waypoints under the object tagged Waypoints Parent. It
 * chases the player when the player is close in x and nearly level in y. When the player gets
 * away, it heads back to the nearer waypoint.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public float speed = 5;
    public float range = 5;

    /// <summary>
    /// Waypoint numbers are 1-based child positions; GetWaypoint sends values it cannot match to
    /// child 0.
    /// </summary>
    public int waypoint1;
    public int waypoint2;

    bool chasing;

    Transform currentTarget;
    Player player;
    Rigidbody2D rb;
    Transform waypointsParent;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = FindObjectOfType<Player>();
        waypointsParent = GameObject.FindWithTag("Waypoints Parent").transform;

        SwitchToNearestWaypoint();
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.gameEnded) {
            return;
        }
        // Start chasing player if close enough
        if (Mathf.Abs(transform.position.x - player.transform.position.x) < range) {
            // Chasing starts only within range in x and under 1 unit apart in y, for example 3
            // across and 0.5 up with the default range 5.
            if (Mathf.Abs(transform.position.y - player.transform.position.y) < 1 && !chasing) {
                currentTarget = player.transform;
                chasing = true;
            }
        } 
        // Switch waypoints if target reached
        if (Vector3.Distance(transform.position, currentTarget.position) < 0.5f && !chasing) {
            SwitchWaypoint();
        } 
        // Pick correct waypoint after player is lost while chasing
        else if (Mathf.Abs(transform.position.x - player.transform.position.x) > range) {
            // Chasing ends only when the player is beyond range in x but still within 1 in y, so a
            // player who leaves vertically is still chased.
            if (Mathf.Abs(transform.position.y - player.transform.position.y) < 1 && chasing) {
                SwitchToNearestWaypoint();
                chasing = false;
            }
        }

        if (currentTarget) {
            Vector3 dir = currentTarget.position - transform.position;
            // Only the x of the normalized direction steers. The y term is the body's vertical
            // velocity, and Translate works in local space.
            transform.Translate(new Vector3(dir.normalized.x, rb.velocity.y, 0) * speed * Time.deltaTime);
        }
    }

    Transform GetWaypoint(int point) {
        for (int i = 0; i < waypointsParent.childCount; i++) {
            // Waypoint n is child n - 1, so waypoint 2 returns child 1.
            if (i == point - 1) {
                return waypointsParent.GetChild(i).transform;
            }
        }

        return waypointsParent.GetChild(0);
    }

    void SwitchToNearestWaypoint() {
        float dist1 = Vector3.Distance(transform.position, GetWaypoint(waypoint1).position);
        float dist2 = Vector3.Distance(transform.position, GetWaypoint(waypoint2).position);

        // Equal distances pick waypoint2, so a target is always set.
        if (dist1 < dist2) {
            currentTarget = GetWaypoint(waypoint1);
        }
        else {
            currentTarget = GetWaypoint(waypoint2);
        }
    }

    void SwitchWaypoint() {
        // Transforms are compared by reference, so a target matching neither waypoint is left
        // unchanged.
        if (currentTarget == GetWaypoint(waypoint1)) {
            currentTarget = GetWaypoint(waypoint2);
        } 
        else if (currentTarget == GetWaypoint(waypoint2)) {
            currentTarget = GetWaypoint(waypoint1);
        }
    }
}
