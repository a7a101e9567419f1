/*
 * Describes a purchasable item with an id, name, currency type and price. Its locked state is not
 * held in a field but in a PlayerPrefs string under the key id + "_" + itemName.
 */
using UnityEngine;

public class BaseItem : MonoBehaviour {
    public enum CurrencyType {
        Default = 0, XP = 1, Coins = 2, Gems = 3
    };
    public string id;
    public string itemName;

    public CurrencyType currencyType;

    public float price;

    #region Constructor
    public BaseItem() { }
    public BaseItem(string id, string itemName, CurrencyType currencyType,
                    float price, bool isLocked) {
        this.id = id;
        this.itemName = itemName;
        this.currencyType = currencyType;
        this.price = price;
        // Assigned last because the setter builds its PlayerPrefs key from id and itemName.
        this.isLocked = isLocked;
    }
    #endregion

    public bool isLocked {
        get {
            // A missing key defaults to "True", so every item starts locked, and only the exact
            // string "True" counts as locked.
            return PlayerPrefs.GetString(id + "_" + itemName, "True").CompareTo("True") == 0;
        }
        set {
            bool previousValue = PlayerPrefs.GetString(id + "_" + itemName, "True").CompareTo("True") == 0;
            // Setting true writes only when the item is already locked, so an unlocked item stays
            // unlocked; setting false always writes "False".
            if (value) {
                if (previousValue)
                    PlayerPrefs.SetString(id + "_" + itemName, "True");
            }
            else {
                PlayerPrefs.SetString(id + "_" + itemName, "False");
            }
        }
    }
}
