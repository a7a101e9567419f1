/*
 * Holds game-wide state that the panels read through Singleton<GameManager>: item catalogues from
 * DataProvider, the player's current selections as strings such as flavorIndex, lists of baked
 * objects, and pause flags. Awake loads the catalogues before checking for duplicates by the
 * "GameManager" tag. An extra copy destroys itself, and a lone one survives scene loads. Pausing
 * works by setting Time.timeScale.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : Singleton<GameManager> {

    public GameObject bbq;
    public List<GameObject> cheeseBaked;
    public List<string> cheeseBakedIndex;
    public List<GameObject> eggBaked;
    public string sandwichName;
    public string meatName;

    /// <summary>
    /// Keyed by the strings that the panels take from their button object names when looking up an
    /// item.
    /// </summary>
    public Dictionary<string, BaseItem> milkshake_flavorsList,
            milkshake_icingsList, milkshake_strawsList,
            milkshake_lolliesList, milkshake_sprinklesList,
            milkshake_stripsList;

    public Texture2D coffeeImage;
    public GameObject coffee;

    //pouringScene
    public Color[] flavors;

    /// <summary>
    /// These are 1-based; the panels parse the string and subtract one to index the colour array,
    /// so "1" selects flavors[0].
    /// </summary>
    public string flavorIndex = "1";
    public string icingIndex = "1";
    public string hotdogIndex = "1";
    public int depthIndex = 3;
    public string itemShape = "1";
    public Player player;
    public bool isPaused;
    public bool isSoundPaused;

    public void PauseGame() {
        isPaused = true;
        // A time scale of zero halts time-scaled movement and animation until UnPauseGame restores
        // it to 1.
        Time.timeScale = 0;
    }

    public void UnPauseGame() {
        isPaused = false;
        Time.timeScale = 1;
    }

    void Awake() {
        GetData();
        if (GameObject.FindGameObjectsWithTag("GameManager").Length > 1) {
            Destroy(gameObject);
        }
        else {
            DontDestroyOnLoad(gameObject);
        }
        Singleton<GameManager>.Instance.isSoundPaused = false;
        // Recreated on every Awake, so these start empty for each new instance.
        cheeseBaked = new List<GameObject>();
        cheeseBakedIndex = new List<string>();
        eggBaked = new List<GameObject>();
    }

    void GetData() {
        milkshake_flavorsList = DataProvider.Get_FlavorsData();
        milkshake_icingsList = DataProvider.Get_IcingsData();
        milkshake_lolliesList = DataProvider.Get_LolliesData();
        milkshake_sprinklesList = DataProvider.Get_SprinklesData();
        milkshake_stripsList = DataProvider.Get_StripsData();
        milkshake_strawsList = DataProvider.Get_StrawsData();
    }

    public void OnDestroy() {
        // Sets applicationIsQuitting only when no object tagged "GameManager" is found at destroy
        // time.
        if (GameObject.FindGameObjectsWithTag("GameManager").Length < 1) {
            applicationIsQuitting = true;
        }
    }

    public bool firstSessionPlayed {
        // Stored as an int under "FirstSessionPlayed", where 0 or a missing key reads as false and
        // any other value as true.
        get { return PlayerPrefs.GetInt("FirstSessionPlayed", 0) == 0 ? false : true; }
        set { PlayerPrefs.SetInt("FirstSessionPlayed", value ? 1 : 0); }
    }

    public void UnlockEverything() {
        // Broadcasts the "RewardUser" message, then replaces the top menu with the UnlockAll
        // panel.
        NGUITools.Broadcast("RewardUser");
        GameNavigationController.Instance.PopMenu();
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.UnlockAll);

    }

}
