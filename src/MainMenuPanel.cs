using UnityEngine;

public class MainMenuPanel : BasePanel {

    // Use this for initialization
    void Start() {
        MRUtilities.Instance.LogScreen("Screen_MainMenu");
        MRUtilities.Instance.HideCrossPromoBanner();
        Singleton<SoundManager>.Instance.StopInGameLoop();
    }

    public void PlayBtnClicked() {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.Cooking);
    }

    public void RateUsBtnClicked() {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        Application.OpenURL("market://details?id=com.examplegames.icecreammilkshake");
    }

    public void MorefunBtnClicked() {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        // Lists every title by the same publisher in the store.
        Application.OpenURL("market://search?q=pub:Example+Games");
    }

    public void StoreBtnClicked() {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.Store);
    }
}
