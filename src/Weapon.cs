/*
 * Asset holding one weapon's stats, read by Gun, WeaponHolder and Inventory through id lookups.
 * Gun uses fireRate as seconds between shots and reloadTime as seconds of reload.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Weapon", menuName = "Weapon")]
public class Weapon : ScriptableObject {
      public int id;
      public string weaponName = "New Weapon";
      public GameObject prefab;
      public Sprite sprite;
      public bool automatic = true;
      public bool zoom;
      public float zoomAmount = 6f;
      public int cost = 100;
      public int damage = 50;
      public float fireRate = 5f;
      public float range = 60f;
      public float bulletSpeed = 5f;
      public float reloadTime = 3f;
      public int magCapacity = 30;
}
