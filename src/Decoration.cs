/*
 * Runs the decoration screen and the final screen. On start it tints the flavor and loads the
 * chosen icing from GameManager, then hides the first child of each catalog button whose entry is
 * unlocked. Clicking a locked item starts a rewarded video, and its success callback unlocks the
 * item held in itemToUnlock. Clicking an unlocked item applies its texture; sprinkles stack as
 * clones, and the delete button removes the newest one first. The last step hides the chosen
 * objects, captures the panel into a texture and hands a copy to EatingPaint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using unitycoder_EatingPaint;

public class Decoration : BasePanel
{

    /// <summary>
    /// Set by every item click and read later by RewardUser, so a reward applies to whichever item
    /// was clicked most recently.
    /// </summary>
    BaseItem itemToUnlock;
    public GameObject icingTxt;
    public GameObject stripTxt;
    public GameObject strawTxt;
    public GameObject adonTxt;
    public GameObject flavor;
    public GameObject cup;
    public GameObject deleteBtn;
    public GameObject confettiParticles;
    public GameObject nextBtn1;
    public GameObject nextBtn2;
    public GameObject buttons1;
    public GameObject topBar1;
    public GameObject finalBtns;
    public GameObject[] itemsToHide;
    public EatingPaint mpaint;
    Texture2D tex;
    GameObject itemClone;
    public GameObject lollyTxt;
    public GameObject[] lollies;
    public GameObject[] sprinkles;
    public GameObject[] straws;
    public GameObject[] strips;
    /// <summary>
    /// Holds the sprinkle clones in the order they were made; DeleteBtnClicked destroys from the
    /// end.
    /// </summary>
    List<GameObject> ingredients;

    private void Start()
    {
        MRUtilities.Instance.LogScreen("Screen_Decoration");
        MRUtilities.Instance.HideCrossPromoBanner();
        ingredients = new List<GameObject>();
        // flavorIndex is a one-based numeric string, so "3" selects flavors[2]. A non-numeric
        // value makes int.Parse throw.
        flavor.GetComponent<UITexture>().color = Singleton<GameManager>.Instance.flavors[(int.Parse(Singleton<GameManager>.Instance.flavorIndex) - 1)];

        icingTxt.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("icing/" + Singleton<GameManager>.Instance.icingIndex);

        InitializeArray();
    }
    #region Collider Items Initialization

    /// <summary>
    /// Pairs the nth enumerated key of each GameManager list with the nth element of the matching
    /// array, and hides that element's first child when the entry is unlocked. Each array needs at
    /// least as many elements as its list has keys, or the indexing throws. It only hides children
    /// and never shows them, so a rerun after an unlock changes only newly unlocked entries.
    /// </summary>
    public void InitializeArray()
    {
        int count = 0;

        foreach (string key in Singleton<GameManager>.Instance.milkshake_stripsList.Keys)
        {
            if (!Singleton<GameManager>.Instance.milkshake_stripsList[key].isLocked)
            {
                strips[count].transform.GetChild(0).gameObject.SetActive(false);
            }
            count++;
        }

        count = 0;

        foreach (string key in Singleton<GameManager>.Instance.milkshake_lolliesList.Keys)
        {
            if (!Singleton<GameManager>.Instance.milkshake_lolliesList[key].isLocked)
            {
                lollies[count].transform.GetChild(0).gameObject.SetActive(false);
            }
            count++;
        }

        count = 0;

        foreach (string key in Singleton<GameManager>.Instance.milkshake_sprinklesList.Keys)
        {
            if (!Singleton<GameManager>.Instance.milkshake_sprinklesList[key].isLocked)
            {
                sprinkles[count].transform.GetChild(0).gameObject.SetActive(false);
            }
            count++;
        }

        count = 0;

        foreach (string key in Singleton<GameManager>.Instance.milkshake_strawsList.Keys)
        {
            if (!Singleton<GameManager>.Instance.milkshake_strawsList[key].isLocked)
            {
                straws[count].transform.GetChild(0).gameObject.SetActive(false);
            }
            count++;
        }
    }

    #endregion

    #region Buttons Once Clicked

    /// <summary>
    /// Shows one grid and hides the other three; the argument order decides which grid becomes
    /// active.
    /// </summary>
    public void ButtonsClicked(GameObject activeGrid, GameObject grid1, GameObject grid2, GameObject grid3)
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        activeGrid.SetActive(true);
        grid1.SetActive(false);
        grid2.SetActive(false);
        grid3.SetActive(false);
    }



    #endregion

    #region Items Once Clicked

    public void StrawItemClicked(GameObject item)
    {

        itemToUnlock = Singleton<GameManager>.Instance.milkshake_strawsList[item.name];
        if (itemToUnlock.isLocked)
        {
            Singleton<SoundManager>.Instance.PlayButtonClickSound();
            // Passes RewardUser and ShowTryLaterPopUp as callbacks; the item stays locked until
            // RewardUser runs.
            MRUtilities.Instance.ShowVideoAd(RewardUser, ShowTryLaterPopUp);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayChimeOneSound();
            ShowParticles();
            strawTxt.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("straws/" + item.name);
            // Resetting before PlayForward replays the scale-in from the start, even when the
            // tween already finished for an earlier choice.
            strawTxt.GetComponent<TweenScale>().ResetToBeginning();
            strawTxt.GetComponent<TweenScale>().PlayForward();
            strawTxt.SetActive(true);
        }

    }

    public void LollyItemClicked(GameObject item)
    {

        itemToUnlock = Singleton<GameManager>.Instance.milkshake_lolliesList[item.name];
        if (itemToUnlock.isLocked)
        {

            Singleton<SoundManager>.Instance.PlayButtonClickSound();
            MRUtilities.Instance.ShowVideoAd(RewardUser, ShowTryLaterPopUp);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayChimeOneSound();
            ShowParticles();
            lollyTxt.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("adons/" + item.name);
            lollyTxt.GetComponent<TweenScale>().ResetToBeginning();
            lollyTxt.GetComponent<TweenScale>().PlayForward();
            lollyTxt.SetActive(true);
        }
    }

    public void SprinkleItemClicked(GameObject item)
    {

        itemToUnlock = Singleton<GameManager>.Instance.milkshake_sprinklesList[item.name];
        if (itemToUnlock.isLocked)
        {

            Singleton<SoundManager>.Instance.PlayButtonClickSound();
            MRUtilities.Instance.ShowVideoAd(RewardUser, ShowTryLaterPopUp);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayChimeOneSound();
            ShowParticles();
            adonTxt.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("sprinkles/" + item.name);
            // Each click adds a new copy of the template under the same parent, so sprinkles
            // accumulate; the template keeps only the texture loaded last.
            itemClone = NGUITools.AddChild(adonTxt.transform.parent.gameObject, adonTxt);
            itemClone.SetActive(true);
            ingredients.Add(itemClone);
            // The button stays visible after the list empties; further clicks then do nothing
            // because of the count check.
            deleteBtn.SetActive(true);

        }
    }

    public void StripItemClicked(GameObject item)
    {


        itemToUnlock = Singleton<GameManager>.Instance.milkshake_stripsList[item.name];
        if (itemToUnlock.isLocked)
        {

            Singleton<SoundManager>.Instance.PlayButtonClickSound();
            MRUtilities.Instance.ShowVideoAd(RewardUser, ShowTryLaterPopUp);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayChimeOneSound();
            ShowParticles();
            stripTxt.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("strips/" + item.name);
            stripTxt.GetComponent<TweenScale>().ResetToBeginning();
            stripTxt.GetComponent<TweenScale>().PlayForward();
            stripTxt.SetActive(true);

        }
    }

    void ShowParticles()
    {
        // Adds a new confetti instance under this panel on every call; nothing here removes it.
        NGUITools.AddChild(gameObject, confettiParticles).SetActive(true);
    }


    #endregion

    #region Delete Button OnClick

    public void DeleteBtnClicked()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        if (ingredients.Count > 0)
        {
            DestroyObject(ingredients[ingredients.Count - 1]);
            // Remove deletes the first matching reference, which is the last element here because
            // each clone is a distinct object.
            ingredients.Remove(ingredients[ingredients.Count - 1]);
        }
    }

    #endregion

    #region Step Two Code, Start Ice Cream  


    /// <summary>
    /// Hides itemsToHide first so they are left out of the image. StartEating runs 0.1 seconds
    /// later and reads tex, which the coroutine fills once the current frame has rendered.
    /// </summary>
    public void NextBtnTwoClicked()
    {
        MRUtilities.Instance.LogScreen("Screen_Final");

        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        foreach (GameObject obj in itemsToHide)
        {
            obj.SetActive(false);
        }
        StartCoroutine(CaptureScreenshot());
        Invoke("StartEating", 0.1f);
    }

    IEnumerator CaptureScreenshot()
    {
        yield return new WaitForEndOfFrame();
        // The UIPanel size, rounded up with CeilToInt, sets both the texture size and the screen
        // rectangle read from the bottom-left corner.
        float width = GetComponent<UIPanel>().width;
        float height = GetComponent<UIPanel>().height;
        tex = new Texture2D(Mathf.CeilToInt(width), Mathf.CeilToInt(height), TextureFormat.ARGB32, false);
        tex.ReadPixels(new Rect(0, 0, Mathf.CeilToInt(width), Mathf.CeilToInt(height)), 0, 0);
        tex.Apply();
        // Keeps the capture's aspect ratio at a height of 1024. For a 1280 by 720 panel, 720/1280
        // = 0.5625 and 1024/0.5625 ≈ 1820, giving a scale of about 1820 by 1024.
        mpaint.transform.localScale = new Vector3(1024 / (height / width), 1024, 1);
        mpaint.enabled = true;
    }

    private void StartEating()
    {

        // remove old texture
        if (Singleton<GameManager>.Instance.coffeeImage != null) Destroy(Singleton<GameManager>.Instance.coffeeImage);

        // A separate copy is stored, so later captures into tex do not change the eaten image; the
        // capture itself is released.
        Singleton<GameManager>.Instance.coffeeImage = UnityEngine.Object.Instantiate(tex) as Texture2D;
        Destroy(tex);
        mpaint.GetComponent<Renderer>().material.mainTexture = Singleton<GameManager>.Instance.coffeeImage;
        mpaint.gameObject.GetComponent<EatingPaint>().InitializeEverything();
        mpaint.gameObject.GetComponent<EatingPaint>().ReadCurrentCustomBrush();
        finalBtns.SetActive(true);
        MRUtilities.Instance.ShowCrossPromoBanner();
        MRUtilities.Instance.ShowInterstitialAd(true);
    }

    #endregion
    #region Last Step

    public void HomeBtnClicked()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.MainMenu);
    }

    public void RateUsBtnClicked()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        Application.OpenURL("market://details?id=com.tallenix.icecreammilkshake");
    }

    public void ShareBtnClicked()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();

        NativeShare.Instance.ShareScreenshotWithText("Ice Cream Milkshake Maker, Checkout this awesome game, its just amazing. https://play.google.com/store/apps/details?id=com.tallenix.icecreammilkshake");
    }

    #endregion

    #region Helper Methods

    void RewardUser()
    {
        // Unlocks the item from the last click, then reruns InitializeArray to hide that item's
        // first child.
        itemToUnlock.isLocked = false;
        InitializeArray();
    }

    void ShowTryLaterPopUp()
    {
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.TryLaterPopUp);
    }

    #endregion
}
