/*
 * Keeps the player's money in a static field that outlives the per-scene instance and shows it as
 * $ plus the amount. Gains also fire the text's GetMoney animation trigger. Reduce subtracts
 * without a floor, leaving affordability checks to callers such as Inventory.
 */
using UnityEngine;
using TMPro;

public class MoneyManager : MonoBehaviour {
    public static MoneyManager instance = null;
    public static int money;
    public TextMeshProUGUI moneyText;

    void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
    }

    void Start() {
        UpdateText();
    }

    public void UpdateText() {
        moneyText.SetText("$" + money);
    }

    public void GetMoney(int amt) {
        money += amt;
        moneyText.GetComponent<Animator>().SetTrigger("GetMoney");
        UpdateText();
    }

    public void Reduce(int amt) {
        money -= amt;
        UpdateText();
    }
}
