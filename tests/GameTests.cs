/*
 * Plays the example game by feeding typed script lines to Game.Run, then checks which panel is on
 * top, which objects are shown, texture names and colours, saved PlayerPrefs and the console text.
 * The constructor runs before each test: it clears PlayerPrefs, turns off video completion, sends
 * Console output into a StringWriter and builds a new Game, and Dispose puts the real console
 * back. Tests share static state (the PlayerPrefs file, Console, the GameManager singleton), so
 * the assembly attribute turns off parallel test runs. The step arrays build on one another, so a
 * test reaches a later scene by replaying every step before it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using unitycoder_EatingPaint;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, played through the example's scene with its typed lines.
/// Each starts from a clean engine and empty PlayerPrefs.
/// </summary>
public class GameTests : IDisposable {
    /// <summary>
    /// Each later array is the one above it with more steps added by Concat, so ToDecoration
    /// replays the whole path from the main menu, and changing an early step changes where every
    /// later test starts.
    /// </summary>
    static readonly string[] ToBlender = { "tap PlayBtn", "drag Jug Machine", "wait 20", "drag Bottle Machine", "wait 4" };
    static readonly string[] ToPouring = ToBlender.Concat(new[] { "tap OnBtn", "wait 6", "tap OffBtn", "tap NextBtn", "drag MilkTool Glass", "wait 9" }).ToArray();
    static readonly string[] ToIcing = ToPouring.Concat(new[] { "tap TopBar/2", "drag Bottle Glass", "wait 4", "stir Spoon 3.2", "tap NextBtn" }).ToArray();
    static readonly string[] ToDecoration = ToIcing.Concat(new[] { "drag Jug Glass", "wait 20", "tap TopBar/1", "tap NextBtn" }).ToArray();

    /// <summary>
    /// Kept before the redirect in the constructor so that Dispose can restore it.
    /// </summary>
    readonly TextWriter console = Console.Out;
    readonly StringWriter printed = new StringWriter();
    /// <summary>
    /// Not readonly, because the first-session test builds a second Game to check what lasts
    /// between runs.
    /// </summary>
    Game game;

    public GameTests() {
        PlayerPrefs.DeleteAll();
        // Failing videos are the default, so a locked item stays locked unless a test sets this to
        // true.
        MRUtilities.videoCompletes = false;
        Console.SetOut(printed);
        game = new Game();
    }

    public void Dispose() {
        Console.SetOut(console);
    }

    void Run(params string[] lines) {
        foreach (string line in lines) game.Run(line);
    }

    string Top { get { return game.Top.name; } }
    static GameManager Manager { get { return Singleton<GameManager>.Instance; } }
    /// <summary>
    /// activeInHierarchy, so a child under a hidden parent also counts as not shown.
    /// </summary>
    bool Shown(string path) { return game.Find(path).activeInHierarchy; }
    UITexture Texture(string path) { return game.Find(path).GetComponent<UITexture>(); }

    [Fact]
    public void StartLoadsCataloguesShowsTheMainMenuAndKeepsOneGameManager() {
        Assert.Equal("MainMenu", Top);
        Assert.Contains("analytics: Screen_MainMenu", printed.ToString());
        GameManager first = Manager;
        // Catalogue sizes in this order: flavours, icings, straws, lollies, sprinkles, strips.
        Assert.Equal(new[] { 7, 13, 7, 8, 9, 10 }, new[] { first.milkshake_flavorsList, first.milkshake_icingsList, first.milkshake_strawsList,
            first.milkshake_lolliesList, first.milkshake_sprinklesList, first.milkshake_stripsList }.Select(list => list.Count));

        // A second tagged GameManager is added, and one frame later the newcomer must be gone
        // while the first one stays the singleton.
        var second = new GameObject("GameManager") { tag = "GameManager" }.AddComponent<GameManager>();
        Run("wait 0.1");
        Assert.True(second == null);
        Assert.True(first != null);
        Assert.Same(first, Manager);
        Assert.Single(GameObject.FindGameObjectsWithTag("GameManager"));
    }

    [Fact]
    public void MainMenuOpensMixingAndTheStoreAndTheLinks() {
        Run("tap StoreBtn");
        Assert.Equal("Store", Top);
        Run("tap CloseBtn");
        Assert.Equal("MainMenu", Top);
        Run("tap RateUsBtn", "tap MoreFunBtn");
        Assert.Contains("open url: market://details?id=", printed.ToString());
        Assert.Contains("open url: market://search?q=pub:", printed.ToString());
        Run("tap PlayBtn");
        Assert.Equal("Cooking", Top);
    }

    [Fact]
    public void DraggedOnItsTargetAToolPoursAndTellsItsPanelAndDroppedShortItSlidesBack() {
        Run("tap PlayBtn", "wait 1.1");
        Assert.True(Shown("Jug/Hand"));
        Run("drag Jug", "wait 0.5");
        Assert.False(Shown("Jug/Hand"));
        // Dropped on nothing, the jug slides back to its start at (-300, -100).
        Assert.True((game.Find("Jug").transform.localPosition - new Vector3(-300, -100, 0)).magnitude < 0.01f);
        Assert.Equal(0f, Texture("MilkTxt").fillAmount);
        Assert.False(Shown("Bottle"));

        Run("drag Bowl Machine", "wait 7");
        Assert.True(Shown("Chocolate"));
        Assert.True(Shown("Bottle"));
        Run("drag Jug Machine", "wait 20");
        Assert.True(Texture("MilkTxt").fillAmount >= 1f);
        Assert.True((game.Find("Jug").transform.localPosition - new Vector3(-120, 150, 0)).magnitude < 0.01f);
        Run("drag Bottle Machine", "wait 4");
        Assert.True(Shown("Cap"));
        Assert.Equal("emptyBucket", Texture("Bottle").mainTexture.name);
    }

    [Fact]
    public void TheBlenderRunsFromOnAfterTheCanAndStopsOnOffAfterSixSeconds() {
        Run("tap PlayBtn", "tap OnBtn");
        // Before the can has been poured, the On button cannot be reached, and the game prints
        // this instead of acting.
        Assert.Contains("nothing to reach at OnBtn", printed.ToString());
        // Skip(1) because PlayBtn was already tapped above.
        Run(ToBlender.Skip(1).ToArray());
        // Off after 5 seconds does nothing; Next only shows once 6 seconds have passed, and then
        // the machine's rotation tween is off.
        Run("tap OnBtn", "wait 5", "tap OffBtn");
        Assert.False(Shown("NextBtn"));
        Run("wait 1", "tap OffBtn");
        Assert.True(Shown("NextBtn"));
        Assert.False(game.Find("Machine").GetComponent<TweenRotation>().enabled);
        string output = printed.ToString();
        // Searches only after the last start of the blender loop, so the stop line must belong to
        // this run.
        Assert.Contains("sound: loop stopped", output.Substring(output.LastIndexOf("sounds/blender (loop)")));
        Run("tap NextBtn");
        Assert.Equal("Pouring1", Top);
    }

    [Fact]
    public void APickedFlavourTintsAndOnlyAnUnbrokenStirShowsNext() {
        Run(ToPouring);
        Run("tap TopBar/2");
        // The index is kept as the string "2", while the colour list is zero-based, so flavour "2"
        // is flavors[1].
        Assert.Equal("2", Manager.flavorIndex);
        Assert.Equal(Manager.flavors[1], Texture("Drop").color);
        Assert.Equal("bottles/2", Texture("Bottle").mainTexture.name);
        Run("drag Bottle Glass", "wait 4");
        Assert.True(Shown("Spoon"));
        // A 2-second stir followed by a 2-second pause does not show Next; only the later unbroken
        // 3.2-second stir does.
        Run("stir Spoon 2", "wait 2");
        Assert.False(Shown("NextBtn"));
        Run("stir Spoon 3.2");
        Assert.True(Shown("NextBtn"));
        Run("tap NextBtn");
        Assert.Equal("IcingScene", Top);
    }

    [Fact]
    public void IcingShowsTheFlavourAndSetsThePickedIcing() {
        Run(ToIcing);
        Assert.Equal(Manager.flavors[1], Texture("Flavor").color);
        Assert.False(Shown("TopBar"));
        Run("drag Jug Glass", "wait 20");
        Assert.True(Shown("TopBar"));
        Run("tap TopBar/2");
        Assert.Equal("2", Manager.icingIndex);
        Assert.Equal("icing/2", Texture("IceTxt").mainTexture.name);
        Run("tap NextBtn");
        Assert.Equal("Decoration", Top);
    }

    [Fact]
    public void DecorationSwitchesGridsReplacesPicturesAndStacksSprinklesDeletedLastFirst() {
        Run(ToDecoration);
        Assert.Equal(Manager.flavors[1], Texture("Cup/Flavor").color);
        Assert.Equal("icing/1", Texture("IcingTxt").mainTexture.name);
        Run("tap LolliesTab");
        Assert.True(Shown("Lollies"));
        Assert.False(Shown("Straws"));
        // The last tap in a grid wins: Straws/2 and then Straws/1 leaves straws/1, and lolly
        // pictures are named adons.
        Run("tap Lollies/1", "tap StripsTab", "tap Strips/2", "tap StrawsTab", "tap Straws/2", "tap Straws/1");
        Assert.Equal(new[] { "straws/1", "adons/1", "strips/2" }, new[] { "StrawTxt", "LollyTxt", "StripTxt" }.Select(p => Texture(p).mainTexture.name));

        // Each sprinkle adds an active AdonTxt child to the cup, and DeleteBtn removes the newest
        // first; the third Delete, with none left, must not print an exception.
        Run("tap SprinklesTab", "tap Sprinkles/1", "tap Sprinkles/2");
        Assert.Equal(new[] { "sprinkles/1", "sprinkles/2" }, Sprinkles());
        Run("tap DeleteBtn");
        Assert.Equal(new[] { "sprinkles/1" }, Sprinkles());
        Run("tap DeleteBtn", "tap DeleteBtn");
        Assert.Empty(Sprinkles());
        Assert.DoesNotContain("Exception", printed.ToString());
    }

    /// <summary>
    /// Active children of Cup named AdonTxt, in child order, as their picture names.
    /// </summary>
    string[] Sprinkles() {
        Transform cup = game.Find("Cup").transform;
        return Enumerable.Range(0, cup.childCount).Select(cup.GetChild).Where(t => t.name == "AdonTxt" && t.gameObject.activeSelf)
            .Select(t => t.GetComponent<UITexture>().mainTexture.name).ToArray();
    }

    [Fact]
    public void NextCapturesThePictureForEatingAndTheFinalButtonsWork() {
        Run(ToDecoration);
        // The short wait lets the end-of-frame screen capture finish.
        Run("tap NextBtn2", "wait 0.2");
        Assert.False(Shown("TopBar1"));
        Assert.False(Shown("Buttons1"));
        Texture2D picture = Manager.coffeeImage;
        // The captured picture has the stub screen size, 1280 by 720.
        Assert.Equal(new[] { 1280, 720 }, new[] { picture.width, picture.height });
        Assert.Same(picture, game.Find("EatingPaint").GetComponent<Renderer>().material.mainTexture);
        Assert.True(game.Find("EatingPaint").GetComponent<EatingPaint>().enabled);
        Assert.True(Shown("FinalBtns"));
        // Reads Decoration's private tex field by reflection to check that it no longer holds a
        // texture after the picture has been handed over.
        Assert.True(typeof(Decoration).GetField("tex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game.Top.GetComponent<Decoration>()) as Texture2D == null);
        Run("tap RateUsBtn", "tap ShareBtn");
        Assert.Contains("open url: market://details?id=", printed.ToString());
        Assert.Contains("share sheet: ", printed.ToString());
        Run("tap HomeBtn");
        Assert.Equal("MainMenu", Top);
    }

    [Fact]
    public void ALockedItemAsksForAVideoAndOnlyACompletedOneUnlocksIt() {
        Run(ToPouring);
        // Flavour 2 starts open and flavour 3 starts locked.
        Assert.False(Shown("TopBar/2/Lock"));
        Assert.True(Shown("TopBar/3/Lock"));
        Run("tap TopBar/3");
        Assert.Equal("TryLaterPopUp", Top);
        Run("tap CloseBtn");
        Assert.Equal("Pouring1", Top);
        // Saved locks use the key id_catalogue; a failed video leaves "3_flavors" at "True".
        Assert.Equal("True", PlayerPrefs.GetString("3_flavors", null));

        MRUtilities.videoCompletes = true;
        Run("tap TopBar/3");
        Assert.Equal("Pouring1", Top);
        // A completed video saves "False" and removes the lock icon, but does not select the
        // flavour, which stays at "1".
        Assert.Equal("False", PlayerPrefs.GetString("3_flavors", null));
        Assert.False(Shown("TopBar/3/Lock"));
        Assert.Equal("1", Manager.flavorIndex);
    }

    [Fact]
    public void PauseStopsTimedStepsUntilUnpaused() {
        Run("tap PlayBtn");
        // While paused, the 1.1-second hand hint does not appear even after 3 seconds, and it
        // appears 1.1 seconds after unpausing.
        Manager.PauseGame();
        Run("wait 3");
        Assert.False(Shown("Jug/Hand"));
        Manager.UnPauseGame();
        Run("wait 1.1");
        Assert.True(Shown("Jug/Hand"));
    }

    [Fact]
    public void FirstSessionFlagIsFalseUntilSetAndLasts() {
        Assert.False(Manager.firstSessionPlayed);
        Manager.firstSessionPlayed = true;
        // A new Game reads the same PlayerPrefs file, so the flag set above is still true.
        game = new Game();
        Assert.True(Manager.firstSessionPlayed);
    }

    [Fact]
    public void UnlockEverythingRewardsThePanelsAndReplacesTheTopMenu() {
        Run(ToPouring);
        Run("tap TopBar/3");
        // One frame after unlocking everything, the UnlockAll panel replaces the TryLater pop-up,
        // and closing it shows flavour 3 unlocked.
        Manager.UnlockEverything();
        Run("wait 0.1");
        Assert.Equal("UnlockAll", Top);
        Run("tap CloseBtn");
        Assert.Equal("Pouring1", Top);
        Assert.False(Shown("TopBar/3/Lock"));
    }

    [Fact]
    public void AViewportCameraRendersBetweenItsMarkersAndIsOffWhileTheTopLeftIsHidden() {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var go = new GameObject("Viewport");
        Camera camera = go.AddComponent<Camera>();
        UIViewport viewport = go.AddComponent<UIViewport>();
        viewport.topLeft = new GameObject("TopLeft").transform;
        viewport.topLeft.position = new Vector3(-1, 0.5f, 0);
        viewport.bottomRight = new GameObject("BottomRight").transform;
        viewport.bottomRight.position = new Vector3(1, -0.5f, 0);
        // With the main camera at the origin, size 1 and a 720-pixel-high screen, one unit is 360
        // pixels: TopLeft (-1, 0.5) maps to (280, 540) and BottomRight (1, -0.5) to (1000, 180).
        // So x = 280/1280 = 0.21875, y = 180/720 = 0.25, width = 720/1280 = 0.5625, height =
        // 360/720 = 0.5, and orthographicSize is half the marker height, 0.5.
        Engine.Frame(0.02f);
        Assert.Equal(new Rect(0.21875f, 0.25f, 0.5625f, 0.5f), camera.rect);
        Assert.Equal(0.5f, camera.orthographicSize);
        Assert.True(camera.enabled);
        viewport.topLeft.gameObject.SetActive(false);
        Engine.Frame(0.02f);
        Assert.False(camera.enabled);
    }

    [Fact]
    public void LockedFlagReadsLockedWhenMissingAndAnUnlockIsSavedForGood() {
        // An item with no saved key reads as locked. Once unlocked, "False" is saved and setting
        // true again does not lock it, even for a new item built as locked.
        Assert.True(new BaseItem { id = "5", itemName = "tests" }.isLocked);
        var item = new BaseItem("5", "tests", BaseItem.CurrencyType.Default, 0f, true);
        item.isLocked = false;
        Assert.Equal("False", PlayerPrefs.GetString("5_tests", null));
        item.isLocked = true;
        Assert.False(item.isLocked);
        Assert.False(new BaseItem("5", "tests", BaseItem.CurrencyType.Default, 0f, true).isLocked);
    }
}
