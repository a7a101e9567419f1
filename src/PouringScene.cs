/*
 * Drives the flavour step, with the same lock and rewarded-video unlock pattern as the icing step,
 * built on milkshake_flavorsList. Clicking an unlocked bottle stores its name as flavorIndex,
 * loads "bottles/<name>", hides the top bar and tints the drop, animation text and milkshake with
 * the matching colour. MilkDone, BottleDone and ShowNextBtn reveal, in turn, the top bar, the
 * spoon, and the next button with particles and the banner. The next button leads to the icing
 * scene.
 */
using UnityEngine;

public class PouringScene : BasePanel {
    private BaseItem itemToUnlock;
    public GameObject bottle, topBar, spoon, drop, flavor, nextBtn, animationTxt, particles;
    /// <summary>
    /// These are the bottle button objects, not the colour array of the same name on GameManager.
    /// </summary>
    public GameObject[] flavors;

    void Start() {
        MRUtilities.Instance.LogScreen("Screen_Pouring");
        MRUtilities.Instance.HideCrossPromoBanner();
        InitializeArray();
    }

    public void InitializeArray() {
        int index = 0;
        // Key order in the dictionary decides which button each item controls, so the key at
        // position n maps to flavors[n].
        foreach (string flavorKey in Singleton<GameManager>.Instance.milkshake_flavorsList.Keys) {
            if (!Singleton<GameManager>.Instance.milkshake_flavorsList[flavorKey].isLocked) {
                flavors[index].transform.GetChild(0).gameObject.SetActive(false);
            }
            index++;
        }
    }

    void MilkDone() {
        topBar.SetActive(true);
    }

    public void BottleDone() {
        spoon.SetActive(true);
    }

    public void BottleItemClicked(GameObject item) {
        // The click sound plays for locked and unlocked bottles alike, before the lock check.
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        itemToUnlock = Singleton<GameManager>.Instance.milkshake_flavorsList[item.name];
        if (itemToUnlock.isLocked) {
            MRUtilities.Instance.ShowVideoAd(RewardUser, ShowTryLaterPopUp);
        }
        else {
            // Read later by IcingScene.Start to tint its own objects.
            Singleton<GameManager>.Instance.flavorIndex = item.name;
            bottle.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("bottles/" + item.name);
            bottle.SetActive(true);
            topBar.SetActive(false);
            // The name must parse to a number from 1 to the colour count; "2" selects flavors[1].
            drop.GetComponent<UITexture>().color = Singleton<GameManager>
            .Instance.flavors[System.Int32.Parse(item.name) - 1];
            animationTxt.GetComponent<UI2DSprite>().color = Singleton<GameManager>
                .Instance.flavors[System.Int32.Parse(item.name) - 1];
            flavor.GetComponent<UITexture>().color = Singleton<GameManager>
                .Instance.flavors[System.Int32.Parse(item.name) - 1];
        }
    }

    void ShowNextBtn() {
        MRUtilities.Instance.ShowCrossPromoBanner();
        particles.SetActive(true);
        nextBtn.SetActive(true);
    }

    private void RewardUser() {
        // Persists "False" through BaseItem, then reruns InitializeArray to hide the newly
        // unlocked bottle's overlay.
        itemToUnlock.isLocked = false;
        InitializeArray();
    }

    private void ShowTryLaterPopUp() {
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.TryLaterPopUp);
    }

    public void NextBtnClicked() {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.IcingScene);
    }
}
