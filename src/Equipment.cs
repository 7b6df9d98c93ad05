/*
 * Asset holding one equipment item's shop data; owned lives on the asset and grows through
 * Inventory purchases.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Equipment", menuName = "Equipment")]
public class Equipment : ScriptableObject {
      public int id;
      public string equipmentName = "New Equipment";
      public Sprite sprite;
      public int cost = 100;
      public int unitsPerBuy = 3;
      public int owned;
      public string descrption = "A cool little toy.";
}
