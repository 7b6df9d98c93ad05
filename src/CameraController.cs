/*
 * Keeps one camera following the player with a dead zone, and eases the main camera's orthographic
 * size toward 1.5 times its starting size while the public zoom flag is true, then back down once
 * it is false.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform player;

    public float panSpeed = 0.5f;
    public float zoomSpeed = 2f;
    public float flexibility = 1f;
    private float startSize;

    public float zoomAmt;
    public bool zoom;

    public static CameraController instance;

    /// <summary>
    /// The first instance becomes the shared static one; any later copy destroys its own
    /// GameObject.
    /// </summary>
    private void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
    }

    void Start() {
        startSize = Camera.main.orthographicSize;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void FixedUpdate() {
        if (!player) {
            return;
        }
        // The camera moves only once the player is more than flexibility + 10 units away (11 with
        // the default). Each step then covers panSpeed * deltaTime of the gap, so it eases in
        // rather than snapping.
        if (Vector3.Distance(player.position, transform.position) > flexibility + 10) {
            Vector3 target = new Vector3(player.position.x, player.position.y, transform.position.z);

            transform.position = Vector3.Lerp(transform.position, target, panSpeed * Time.deltaTime);
        }

        if (zoom) {
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, startSize * 1.5f, Time.deltaTime * zoomSpeed);
        } else if (!zoom){
            // Shrinks only while above startSize, so a camera that is not zoomed is left as it is.
            if (Camera.main.orthographicSize > startSize) {
                Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, startSize, Time.deltaTime * zoomSpeed);
            }
        }
    }
}
