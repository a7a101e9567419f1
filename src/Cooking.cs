/*
 * Drives the blender step of the recipe. Drag handlers are reached by name through SendMessage and
 * reveal the next props. The on button starts the blender sound and the machine rotation, and a
 * 6-second timer later arms the off button. Stopping shows particles and the next button, which
 * moves on to Pouring1. Each button's collider and scale tween are switched on only after the step
 * before it has finished, which keeps the steps in order.
 */
using UnityEngine;
using unitycoder_EatingPaint;

public class Cooking : BasePanel 
{
    public GameObject onBtn;
    public GameObject offBtn;
    public GameObject nextBtn;
    public GameObject milkTxt;
    public GameObject animationTxt;
    public GameObject cap;
    public GameObject scoop;
    public GameObject particles;
    public GameObject jug;
    public GameObject bowl;
    public GameObject bottle;
    public GameObject spoon;
    public GameObject machine;


    private void Start()
    {
        MRUtilities.Instance.LogScreen("Screen_Mixing");
        MRUtilities.Instance.HideCrossPromoBanner();
        MRUtilities.Instance.ShowInterstitialAd(true);
    }


    #region Drag Event Listeners

    /// <summary>
    /// Reached by name through SendMessage; MilkController and ToolController both send "MilkDone"
    /// with DontRequireReceiver, so nothing fails if no receiver exists.
    /// </summary>
    void MilkDone()
    {
        bottle.SetActive(true);
    }

    void BowlDone()
    {
        bottle.SetActive(true);

    }
    void BottleDone()
    {
        cap.SetActive(true);
        // Until this collider is enabled the on button cannot be clicked, so the blender can only
        // start after this step; the scale tween marks the button as ready.
        onBtn.GetComponent<BoxCollider>().enabled = true;
        onBtn.GetComponent<TweenScale>().enabled = true;
    }

    #endregion

    #region OnClick Buttons

    public void OnBtnCLicked()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();

        Singleton<SoundManager>.Instance.PlayBlenderSound();
        onBtn.SetActive(false);
        animationTxt.SetActive(true);
        scoop.SetActive(false);
        machine.GetComponent<TweenRotation>().enabled = true;
        milkTxt.SetActive(false);
        // StopAnimation runs 6 seconds later and makes the off button clickable, so the blender
        // cannot be stopped before then.
        Invoke("StopAnimation", 6f);
    }

    public void OffBtnClicked()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();

        Singleton<SoundManager>.Instance.StopInGameLoop();
        offBtn.GetComponent<TweenScale>().enabled = false;
        // Disabling the tween leaves the scale wherever the pulse happened to stop, so it is set
        // back to one.
        offBtn.transform.localScale = Vector3.one;
        particles.SetActive(true);
        nextBtn.SetActive(true);
        machine.GetComponent<TweenRotation>().enabled = false;
        animationTxt.GetComponent<UI2DSpriteAnimation>().enabled = false;
        machine.GetComponent<TweenRotation>().enabled = false;
        MRUtilities.Instance.ShowCrossPromoBanner();
    }

    private void StopAnimation()
    {
        offBtn.GetComponent<BoxCollider>().enabled = true;
        offBtn.GetComponent<TweenScale>().enabled = true;
    }

    public void NextBtnClicked()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();

        MRUtilities.Instance.HideCrossPromoBanner();
        Singleton<SoundManager>.Instance.StopInGameLoop();
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.Pouring1);
    }

    #endregion

}
