/*
 * Fills a shop card for one Weapon by locating its image and text children by position, then
 * writing the weapon's name, stats, sprite and price. A weapon already owned in the Inventory
 * singleton gets a disabled button showing the bought label. Update keeps polling ownership, so a
 * purchase made elsewhere switches the card in a later frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WeaponDisplay : MonoBehaviour
{
    public Weapon weapon;

    Image image;
    GameObject buyButton;

    TextMeshProUGUI buyText;
    TextMeshProUGUI boughtText;

    Transform weaponStats;
    TextMeshProUGUI costText;
    TextMeshProUGUI nameText;
    TextMeshProUGUI damageText;
    TextMeshProUGUI fireRateText;
    TextMeshProUGUI rangeText;
    TextMeshProUGUI bulletSpeedText;
    TextMeshProUGUI magCapacityText;

    // Start is called before the first frame update
    void Start()
    {
        image = GetComponentInChildren<Image>();

        // Assumes the button is the image's first child and holds the buy, cost and bought labels
        // in that order; reordering them changes which text gets updated.
        buyButton = image.transform.GetChild(0).gameObject;
        buyText = buyButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        costText = buyButton.transform.GetChild(1).GetComponent<TextMeshProUGUI>();
        boughtText = buyButton.transform.GetChild(2).GetComponent<TextMeshProUGUI>();

        // The stats panel is this object's second child, with six labels in the order read below.
        weaponStats = transform.GetChild(1).transform;
        nameText = weaponStats.GetChild(0).GetComponent<TextMeshProUGUI>();
        damageText = weaponStats.GetChild(1).GetComponent<TextMeshProUGUI>();
        fireRateText = weaponStats.GetChild(2).GetComponent<TextMeshProUGUI>();
        rangeText = weaponStats.GetChild(3).GetComponent<TextMeshProUGUI>();
        bulletSpeedText = weaponStats.GetChild(4).GetComponent<TextMeshProUGUI>();
        magCapacityText = weaponStats.GetChild(5).GetComponent<TextMeshProUGUI>();

        if (Inventory.instance.WeaponOwned(weapon.id))
        {
            buyButton.GetComponent<Button>().interactable = false;
            buyText.gameObject.SetActive(false);
            costText.gameObject.SetActive(false);
            boughtText.gameObject.SetActive(true);
        }

        nameText.SetText(weapon.weaponName);
        damageText.SetText("Damage: " + weapon.damage);
        fireRateText.SetText("Fire Rate: " + weapon.fireRate);
        rangeText.SetText("Range: " + weapon.range);
        bulletSpeedText.SetText("Bullet Speed: " + weapon.bulletSpeed);
        magCapacityText.SetText("Mag Capacity: " + weapon.magCapacity);

        image.sprite = weapon.sprite;
        costText.SetText("$" + weapon.cost);
    }

    // Update is called once per frame
    void Update()
    {
        if (Inventory.instance.WeaponOwned(weapon.id))
        {
            // The interactable check makes the swap run once; after the button is disabled, later
            // frames skip it.
            if (buyButton.GetComponent<Button>().interactable == true)
            {
                buyButton.GetComponent<Button>().interactable = false;
                buyText.gameObject.SetActive(false);
                costText.gameObject.SetActive(false);
                boughtText.gameObject.SetActive(true);
            }
        }
    }
}
