/*
 * Loads every Weapon and Equipment asset from the Resources folders into static arrays that
 * Inventory searches by id.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour {
    public static Weapon[] weapons;
    public static Equipment[] equipment;

    void Start() {
        weapons = Resources.LoadAll<Weapon>("Weapons");
        equipment = Resources.LoadAll<Equipment>("Equipment");
    }
}
