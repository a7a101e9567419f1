/*
 * Drives the icing step. On Start it tints the milkshake, coffee text and milk particles with the
 * flavour colour chosen earlier, and hides the overlays on unlocked icings. Clicking a locked
 * icing plays a rewarded video: on success the item is unlocked and the overlays refreshed, and on
 * failure the try-later popup is pushed. Clicking an unlocked icing stores its name as icingIndex,
 * shows its texture from Resources "icing/<name>" and reveals the next button, which leads to
 * Decoration.
 */
using UnityEngine;

public class IcingScene : BasePanel {
    /// <summary>
    /// Remembers the last clicked item so the video callback knows which one to unlock; a later
    /// click replaces it.
    /// </summary>
    private BaseItem itemToUnlock;
    public GameObject flavor, topBar, coffeTxt, milkParticles, iceTxt;
    public GameObject[] icings;
    public GameObject nextBtn;

    void Start() {
        MRUtilities.Instance.LogScreen("Screen_Icing");
        MRUtilities.Instance.ShowInterstitialAd(true);
        MRUtilities.Instance.HideCrossPromoBanner();
        flavor.GetComponent<UITexture>().color = Singleton<GameManager>
            .Instance.flavors[System.Int32.Parse(Singleton<GameManager>.Instance.flavorIndex) - 1];
        coffeTxt.GetComponent<UITexture>().color = Singleton<GameManager>
            .Instance.flavors[System.Int32.Parse(Singleton<GameManager>.Instance.flavorIndex) - 1];
        ParticleSystem.MainModule particleSystemMain = milkParticles.GetComponent<ParticleSystem>().main;
        particleSystemMain.startColor = Singleton<GameManager>
            .Instance.flavors[System.Int32.Parse(Singleton<GameManager>.Instance.flavorIndex) - 1];
        InitializeArray();
    }

    public void InitializeArray() {
        int index = 0;
        // Pairs keys with buttons by position in the dictionary's enumeration order, so the key at
        // position n controls icings[n]. The loop only hides first children and never shows them,
        // so rerunning it after an unlock affects just the newly unlocked item.
        foreach (string icingKey in Singleton<GameManager>.Instance.milkshake_icingsList.Keys) {
            if (!Singleton<GameManager>.Instance.milkshake_icingsList[icingKey].isLocked) {
                icings[index].transform.GetChild(0).gameObject.SetActive(false);
            }
            index++;
        }
    }

    public void MilkDone() {
        topBar.SetActive(true);
    }

    public void IcingItemClicked(GameObject item) {
        // The clicked object's name must be a dictionary key, or the lookup throws
        // KeyNotFoundException.
        itemToUnlock = Singleton<GameManager>.Instance.milkshake_icingsList[item.name];
        if (itemToUnlock.isLocked) {
            Singleton<SoundManager>.Instance.PlayButtonClickSound();
            MRUtilities.Instance.ShowVideoAd(RewardUser, ShowTryLaterPopUp);
        }
        else {
            Singleton<SoundManager>.Instance.PlayChimeOneSound();
            Singleton<GameManager>.Instance.icingIndex = item.name;
            iceTxt.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("icing/" + item.name);
            // Resetting first makes the scale tween replay from its start on every click.
            iceTxt.GetComponent<TweenScale>().ResetToBeginning();
            iceTxt.GetComponent<TweenScale>().PlayForward();
            iceTxt.SetActive(true);
            nextBtn.SetActive(true);
        }
    }

    public void NextBtnClicked() {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.Decoration);
    }

    private void RewardUser() {
        itemToUnlock.isLocked = false;
        InitializeArray();
    }

    private void ShowTryLaterPopUp() {
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.TryLaterPopUp);
    }
}
