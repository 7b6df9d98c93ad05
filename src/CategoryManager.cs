/*
 * Switches a shop screen between four top-level tabs and, inside the inventory tab, two owned-item
 * lists. Start caches every child Button and the two sub-tab buttons, then opens the weapons tab.
 * Each tab method re-enables all tab buttons and disables the one at its own index, so the open
 * tab can't be clicked again. It then shows only its own panel. The inventory tab also shows the
 * sub-tab strip and opens owned weapons. Each owned-list method asks Inventory.instance to refill
 * its texts and then disables its own sub-tab button.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoryManager : MonoBehaviour {
    Button[] buttons;
    public GameObject weaponShop;
    public GameObject equipmentShop;
    public GameObject ownedWeapons;
    public GameObject ownedEquipment;
    public GameObject subCategories;
    Button ownedEquipmentButton;
    Button ownedWeaponsButton;

    void Start() {
        // Hierarchy order decides which index each tab method disables, so at least four Buttons
        // must sit under this object, in tab order.
        buttons = GetComponentsInChildren<Button>();
        ownedWeaponsButton = subCategories.transform.GetChild(0).GetComponent<Button>();
        ownedEquipmentButton = subCategories.transform.GetChild(1).GetComponent<Button>();
        ToggleWeapons();
    }

    public void ToggleWeapons() {
        for (int i = 0; i < buttons.Length; i++) {
            buttons[i].interactable = true;
        }
        buttons[0].interactable = false;
        weaponShop.SetActive(true);
        equipmentShop.SetActive(false);
        ownedWeapons.SetActive(false);
        ownedEquipment.SetActive(false);
        subCategories.SetActive(false);
    }

    public void ToggleEquipment() {
        for (int i = 0; i < buttons.Length; i++) {
            buttons[i].interactable = true;
        }
        buttons[1].interactable = false;
        weaponShop.SetActive(false);
        equipmentShop.SetActive(true);
        ownedWeapons.SetActive(false);
        ownedEquipment.SetActive(false);
        subCategories.SetActive(false);
    }

    public void ToggleStats() {
        for (int i = 0; i < buttons.Length; i++) {
            buttons[i].interactable = true;
        }
        // All five panels are turned off here, so this tab only changes which button is disabled.
        buttons[2].interactable = false;
        weaponShop.SetActive(false);
        equipmentShop.SetActive(false);
        ownedWeapons.SetActive(false);
        ownedEquipment.SetActive(false);
        subCategories.SetActive(false);
    }

    public void ToggleInventory() {
        for (int i = 0; i < buttons.Length; i++) {
            buttons[i].interactable = true;
        }
        buttons[3].interactable = false;
        weaponShop.SetActive(false);
        equipmentShop.SetActive(false);
        ownedWeapons.SetActive(false);
        ownedEquipment.SetActive(false);
        subCategories.SetActive(true);
        ToggleOwnedWeapons();
    }

    public void ToggleOwnedEquipment() {
        ownedEquipment.SetActive(true);
        ownedWeapons.SetActive(false);
        Inventory.instance.FillOwnedEquipment();
        ownedEquipmentButton.interactable = false;
        ownedWeaponsButton.interactable = true;
    }

    public void ToggleOwnedWeapons() {
        ownedWeapons.SetActive(true);
        ownedEquipment.SetActive(false);
        Inventory.instance.FillOwnedWeapons();
        ownedWeaponsButton.interactable = false;
        ownedEquipmentButton.interactable = true;
    }
}
