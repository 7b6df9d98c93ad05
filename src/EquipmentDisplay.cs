/*
 * Fills one shop card from its Equipment asset. Start finds the image, stats texts and buy button
 * by child index and writes the fixed fields once. Update rewrites the owned count every frame, so
 * purchases show without any callback.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EquipmentDisplay : MonoBehaviour {
    public Equipment equipment;
    Image image;
    TextMeshProUGUI equipmentNameText;
    Transform stats;
    Button buyButton;
    TextMeshProUGUI costText;
    TextMeshProUGUI unitsText;
    TextMeshProUGUI ownedText;
    TextMeshProUGUI descriptionText;

    void Start() {
        image = transform.GetChild(0).GetComponent<Image>();
        stats = transform.GetChild(1);
        buyButton = transform.GetChild(2).GetComponent<Button>();
        equipmentNameText = stats.GetChild(0).GetComponent<TextMeshProUGUI>();
        ownedText = stats.GetChild(1).GetComponent<TextMeshProUGUI>();
        descriptionText = stats.GetChild(2).GetComponent<TextMeshProUGUI>();
        // The buy button's child 2 holds the cost text and child 1 the units text; reordering the
        // card's children breaks these lookups.
        costText = buyButton.transform.GetChild(2).GetComponent<TextMeshProUGUI>();
        unitsText = buyButton.transform.GetChild(1).GetComponent<TextMeshProUGUI>();
        image.sprite = equipment.sprite;
        equipmentNameText.SetText(equipment.equipmentName);
        unitsText.SetText("X" + equipment.unitsPerBuy);
        descriptionText.SetText(equipment.descrption);
        costText.SetText("$" + equipment.cost);
    }

    void Update() {
        ownedText.SetText("Owned: " + equipment.owned);
    }
}
