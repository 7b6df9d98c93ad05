/*
 * Holds owned weapon and equipment ids in static lists, so ownership outlives scene loads while
 * the component itself is a per-scene singleton. Purchases compare MoneyManager.money with the
 * asset's cost before charging. Lookups scan ShopManager's loaded arrays by id. The Fill methods
 * write names into fixed text slots for the shop's inventory tab.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Inventory : MonoBehaviour {
    public static Inventory instance;
    public static List<int> ownedWeapons = new List<int>();
    public static List<int> ownedEquipment = new List<int>();
    public TextMeshProUGUI[] ownedWeaponsTexts;
    public TextMeshProUGUI[] ownedEquipmentTexts;

    void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
    }

    void Start() {
        // Id 0 is granted when nothing is owned, so a new game starts with weapon 0.
        if (ownedWeapons.Count == 0) {
            ownedWeapons.Add(0);
        }
    }

    public void BuyWeapon(int id) {
        Weapon weapon = FindWeaponByID(id);
        if (MoneyManager.money < weapon.cost) {
            return;
        }
        MoneyManager.instance.Reduce(weapon.cost);
        // The id is appended without a duplicate check, and WeaponHolder instantiates one prefab
        // per list entry.
        ownedWeapons.Add(id);
    }

    public void BuyEquipment(int id) {
        Equipment equipment = FindEquipmentByID(id);
        if (MoneyManager.money < equipment.cost) {
            return;
        }
        // With owned at 0 the id is listed on the first buy; two buys of a 3-unit item list it
        // once and leave owned at 6.
        if (equipment.owned <= 0) {
            ownedEquipment.Add(id);
        }
        equipment.owned += equipment.unitsPerBuy;
        MoneyManager.instance.Reduce(equipment.cost);
    }

    public Weapon FindWeaponByID(int id) {
        Weapon[] allWeapons = ShopManager.weapons;
        for (int i = 0; i < allWeapons.Length; i++) {
            if (allWeapons[i].id == id) {
                return allWeapons[i];
            }
        }
        Debug.LogError("Weapon with id number " + id + " not found.");
        // An unknown id is logged and falls back to the first loaded asset rather than null; an
        // empty array throws here.
        return allWeapons[0];
    }

    public Equipment FindEquipmentByID(int id) {
        Equipment[] allEquipment = ShopManager.equipment;
        for (int i = 0; i < allEquipment.Length; i++) {
            if (allEquipment[i].id == id) {
                return allEquipment[i];
            }
        }
        Debug.LogError("Equipment with id number " + id + " not found.");
        return allEquipment[0];
    }

    public bool WeaponOwned(int id) {
        for (int i = 0; i < ownedWeapons.Count; i++) {
            if (FindWeaponByID(ownedWeapons[i]).id == id) {
                return true;
            }
        }
        return false;
    }

    public bool EquipmentOwned(int id) {
        for (int i = 0; i < ownedEquipment.Count; i++) {
            if (FindEquipmentByID(ownedEquipment[i]).id == id) {
                return true;
            }
        }
        return false;
    }

    public void FillOwnedWeapons() {
        for (int i = 0; i < ownedWeaponsTexts.Length; i++) {
            ownedWeaponsTexts[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < ownedWeaponsTexts.Length; i++) {
            // Slots are filled in list order; entries beyond the number of text slots are not
            // shown.
            if (ownedWeapons.Count > i) {
                ownedWeaponsTexts[i].gameObject.SetActive(true);
                ownedWeaponsTexts[i].SetText(FindWeaponByID(ownedWeapons[i]).weaponName);
            } else {
                break;
            }
        }
    }

    public void FillOwnedEquipment() {
        for (int i = 0; i < ownedEquipmentTexts.Length; i++) {
            ownedEquipmentTexts[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < ownedEquipmentTexts.Length; i++) {
            if (ownedEquipment.Count > i) {
                ownedEquipmentTexts[i].gameObject.SetActive(true);
                ownedEquipmentTexts[i].SetText(FindEquipmentByID(ownedEquipment[i]).equipmentName + " X" + FindEquipmentByID(ownedEquipment[i]).owned);
            } else {
                break;
            }
        }
    }
}
