/*
 * Each frame, shows the reloading text while the equipped weapon's Gun reports reloading and hides
 * it otherwise. It does nothing while no holder or no equipped weapon exists.
 */
using UnityEngine;
using TMPro;

public class UIManager : MonoBehaviour {
    public TextMeshProUGUI reloadingText;
    WeaponHolder weaponHolder;

    void Start() {
        weaponHolder = GameObject.FindWithTag("WeaponHolder").GetComponent<WeaponHolder>();
    }

    void Update() {
        if (!weaponHolder || !weaponHolder.equippedWeapon) {
            return;
        }

        if (weaponHolder.equippedWeapon.GetComponent<Gun>().reloading) {
            reloadingText.gameObject.SetActive(true);
        } else if (!weaponHolder.equippedWeapon.GetComponent<Gun>().reloading) {
            reloadingText.gameObject.SetActive(false);
        }
    }
}
