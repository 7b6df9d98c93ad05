/*
 * Builds and switches the player's weapons and aims them at the mouse. Start instantiates one
 * prefab per owned id under child 2, hides them all and equips slot 0; keys 1 to 4 pick a slot.
 * Switching is refused during a reload. It turns camera zoom off for the old weapon and on, at the
 * new weapon's zoomAmount, for the new one. Each frame the holder turns toward the mouse, with the
 * offset reversed when the player faces left.
 */
using UnityEngine;

public class WeaponHolder : MonoBehaviour {
    public GameObject equippedWeapon;
    Transform weaponsParent;
    Player player;

    void Start() {
        weaponsParent = transform.GetChild(2);
        player = FindObjectOfType<Player>();

        for (int i = 0; i < Inventory.ownedWeapons.Count; i++) {
            Weapon weapon = Inventory.instance.FindWeaponByID(Inventory.ownedWeapons[i]);
            Instantiate(weapon.prefab, weaponsParent);
        }

        for (int i = 0; i < weaponsParent.childCount; i++) {
            weaponsParent.GetChild(i).gameObject.SetActive(false);
        }
        SwitchWeapon(0);
    }

    void Update() {
        if (GameManager.gameEnded || GameManager.gamePaused) {
            return;
        }
        UpdateRotation();

        if (Input.GetKeyDown(KeyCode.Alpha1)) {
            SwitchWeapon(0);
        } else if (Input.GetKeyDown(KeyCode.Alpha2)) {
            SwitchWeapon(1);
        } else if (Input.GetKeyDown(KeyCode.Alpha3)) {
            SwitchWeapon(2);
        } else if (Input.GetKeyDown(KeyCode.Alpha4)) {
            SwitchWeapon(3);
        }
    }

    void SwitchWeapon(int index) {
        if (equippedWeapon && equippedWeapon.GetComponent<Gun>().reloading) {
            return;
        }

        if (equippedWeapon) {
            if (Inventory.instance.FindWeaponByID(equippedWeapon.GetComponent<Gun>().id).zoom) {
                CameraController.instance.zoom = false;
            }
            equippedWeapon.SetActive(false);
        }

        // A slot past the last weapon selects the last one: with two weapons, key 4 (index 3)
        // equips index 1.
        if (index + 1 <= weaponsParent.childCount) {
            equippedWeapon = weaponsParent.GetChild(index).gameObject;
            equippedWeapon.SetActive(true);
        } else {
            int lastWeaponIndex = weaponsParent.childCount - 1;
            equippedWeapon = weaponsParent.GetChild(lastWeaponIndex).gameObject;
            equippedWeapon.SetActive(true);
        }

        if (Inventory.instance.FindWeaponByID(equippedWeapon.GetComponent<Gun>().id).zoom) {
            CameraController.instance.zoom = true;
            CameraController.instance.zoomAmt = Inventory.instance.FindWeaponByID(equippedWeapon.GetComponent<Gun>().id).zoomAmount;
        }
    }

    void UpdateRotation() {
        Vector3 mousePos = Input.mousePosition;
        mousePos.z = 0;
        Vector3 objPos = Camera.main.WorldToScreenPoint(transform.position);
        if (player.facingRight) {
            mousePos.x = mousePos.x - objPos.x;
            mousePos.y = mousePos.y - objPos.y;
        } else if (!player.facingRight) {
            // The reversed offset, together with the holder's flipped x scale, keeps the barrel
            // pointing at the mouse when facing left.
            mousePos.x = objPos.x - mousePos.x;
            mousePos.y = objPos.y - mousePos.y;
        }

        float angle = Mathf.Atan2(mousePos.y, mousePos.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
