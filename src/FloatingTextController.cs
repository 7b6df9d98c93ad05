/*
 * Shared popup-text spawner: the first instance keeps the static reference and later ones destroy
 * themselves. CreateFloatingText places a popup up to 50 units sideways and 25 up or down from the
 * given point, under the object tagged Popup Texts Parent.
 */
using UnityEngine;
using TMPro;

public class FloatingTextController : MonoBehaviour {
    public static FloatingTextController instance;
    public GameObject popupTextPrefab;
    Transform parent;

    void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
    }

    void Start() {
        parent = GameObject.FindWithTag("Popup Texts Parent").transform;
    }

    public void CreateFloatingText(string text, Vector3 location) {
        GameObject floatingText = Instantiate(popupTextPrefab, new Vector2(location.x + Random.Range(-50f, 50f), location.y + Random.Range(-25f, 25f)), Quaternion.identity, parent);
        floatingText.transform.GetChild(0).GetComponent<TextMeshProUGUI>().SetText(text);
    }
}
