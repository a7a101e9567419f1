// Builds in code what the game's scenes would hold: the GameManager, the UI root with
// GameNavigationController, and one inactive prefab per screen with its widgets, controllers and
// button bindings. Scenes themselves are not written; this is the host's part, and no more.
using UnityEngine;
using unitycoder_EatingPaint;

/// <summary>NGUI's On Click binding as the scene sets it: a tap calls target.method(args).</summary>
public class ClickBinding : MonoBehaviour {
    /// <summary>
    /// These fields are public, so when a panel prefab is copied, a target inside the prefab is
    /// pointed at the copy's component. A target outside it, such as the navigation controller,
    /// stays shared, and GameObjects in args are remapped the same way.
    /// </summary>
    public MonoBehaviour target;
    public string method;
    public object[] args;

    void OnClick() {
        // Type.GetMethod finds only a public method with that exact, case-sensitive name. An
        // unknown name gives null, and the tap then fails with an exception that Engine.Call
        // prints. An empty args array becomes null so a parameterless method can be called.
        target.GetType().GetMethod(method).Invoke(target, args.Length == 0 ? null : args);
    }
}

/// <summary>
/// Every screen is built once as an inactive, parentless prefab, and GameNavigationController
/// copies one under the UI root per push. Only copies take part in play, and Game.Top sees only
/// them.
/// </summary>
public static class Scene {
    public static GameObject Build() {
        // The manager is active, so AddComponent wakes it at once: its Awake and OnEnable run
        // before flavors is assigned, while Start waits for the first frame. The tag makes
        // FindGameObjectsWithTag("GameManager") return this object.
        var manager = new GameObject("GameManager") { tag = "GameManager" };
        // Seven colours, as many as the slots the Pouring screen's top bar gets.
        manager.AddComponent<GameManager>().flavors = new[] {
            new Color(1f, 0.75f, 0.8f), new Color(0.45f, 0.25f, 0.1f), new Color(1f, 0.95f, 0.7f), new Color(0.5f, 0.8f, 0.3f),
            new Color(1f, 0.6f, 0.1f), new Color(0.55f, 0.3f, 0.75f), new Color(0.3f, 0.6f, 1f)
        };
        var uiRoot = new GameObject("UIRoot");
        // Awake runs here and sets GameNavigationController.Instance. panels only has to be filled
        // before the first frame, when Start pushes MainMenu.
        GameNavigationController navigation = uiRoot.AddComponent<GameNavigationController>();
        // The order must follow GameState, since PushPanel indexes panels by (int)state: MainMenu,
        // Cooking, Pouring1, IcingScene, Decoration, then the three popups.
        navigation.panels = new[] {
            MainMenu(), Cooking(), Pouring(), Icing(), Decoration(),
            Popup("Store", navigation), Popup("UnlockAll", navigation), Popup("TryLaterPopUp", navigation)
        };
        return uiRoot;
    }

    static BasePanel MainMenu() {
        var root = Prefab("MainMenu");
        MainMenuPanel panel = root.AddComponent<MainMenuPanel>();
        Button(root, "PlayBtn", panel, "PlayBtnClicked");
        Button(root, "StoreBtn", panel, "StoreBtnClicked");
        Button(root, "RateUsBtn", panel, "RateUsBtnClicked");
        Button(root, "MoreFunBtn", panel, "MorefunBtnClicked");
        return panel;
    }

    static BasePanel Popup(string name, GameNavigationController navigation) {
        var root = Prefab(name);
        BasePanel panel = root.AddComponent<BasePanel>();
        // CloseBtn targets the one navigation controller outside the prefab, so every popup copy
        // pops the shared stack.
        Button(root, "CloseBtn", navigation, "PopMenu");
        return panel;
    }

    static BasePanel Cooking() {
        var root = Prefab("Cooking");
        Cooking panel = root.AddComponent<Cooking>();
        // The machine's collider makes it the drop target that the jug, bowl and can below each
        // name as colObj.
        panel.machine = Add(root, "Machine");
        panel.machine.AddComponent<BoxCollider>();
        Tween<TweenRotation>(panel.machine).to = new Vector3(0, 0, 360);
        // A fill of 0 starts the milk level empty.
        panel.milkTxt = Texture(panel.machine, "MilkTxt");
        panel.milkTxt.GetComponent<UITexture>().fillAmount = 0;
        panel.scoop = Add(panel.machine, "Scoop");
        // Cap, ice cream and chocolate stay hidden even after the screen's copy is activated,
        // because Add deactivates each of them on its own.
        panel.cap = Add(panel.machine, "Cap", false);
        GameObject iceCream = Add(panel.machine, "IceCream", false);
        GameObject chocolate = Add(panel.machine, "Chocolate", false);
        panel.particles = Particles(root, "Particles");
        panel.animationTxt = Add(root, "AnimationTxt", false);
        panel.animationTxt.AddComponent<UI2DSprite>();
        panel.animationTxt.AddComponent<UI2DSpriteAnimation>();
        // Both switch buttons start with their collider off, so tap refuses them until the panel
        // turns the collider on.
        panel.onBtn = Pulsing(Button(root, "OnBtn", panel, "OnBtnCLicked"));
        panel.offBtn = Pulsing(Button(root, "OffBtn", panel, "OffBtnClicked"));
        panel.nextBtn = Button(root, "NextBtn", panel, "NextBtnClicked", false);
        // Unlike the Pouring spoon, this one gets no component, so a stir on it finds no receiver
        // and prints a warning.
        panel.spoon = Add(root, "Spoon", false);

        panel.jug = Draggable(root, "Jug", new Vector3(-300, -100, 0));
        MilkController jug = panel.jug.AddComponent<MilkController>();
        // startPos copies the position that Draggable has just set, so the recorded home and the
        // starting spot agree.
        jug.startPos = panel.jug.transform.localPosition;
        jug.endPos = new Vector3(-120, 150, 0);
        jug.colObj = panel.machine;
        // The prefab root, which a copy remaps to its own root, the object holding the Cooking
        // component.
        jug.objToNotify = root;
        jug.isHand = true;
        // The hand is a hidden child with its own disabled move and turn tweens.
        jug.hand = Hand(panel.jug);
        jug.milkParticle = Particles(panel.jug, "MilkParticle");
        jug.milkTxt = panel.milkTxt;

        panel.bowl = Draggable(root, "Bowl", new Vector3(300, -100, 0));
        BowlController bowl = panel.bowl.AddComponent<BowlController>();
        bowl.startPos = panel.bowl.transform.localPosition;
        bowl.endPos = new Vector3(120, 150, 0);
        bowl.colObj = panel.machine;
        bowl.objToNotify = root;
        bowl.chocolate = chocolate;
        bowl.chocolateParticle = Particles(panel.bowl, "ChocolateParticle");
        bowl.bowlChoco = Add(panel.bowl, "BowlChoco");

        // The ice-cream can slides in once it is shown.
        panel.bottle = Draggable(root, "Bottle", new Vector3(0, -250, 0), false);
        // Added directly rather than through Tween<T>, so this tween stays enabled and runs as
        // soon as the bottle becomes active. It waits 0.5 s, then moves from (0,-400,0) to
        // (0,-250,0) over the tween's default second.
        TweenPosition slideIn = panel.bottle.AddComponent<TweenPosition>();
        slideIn.from = new Vector3(0, -400, 0);
        slideIn.to = panel.bottle.transform.localPosition;
        slideIn.delay = 0.5f;
        IceCreamCanController can = panel.bottle.AddComponent<IceCreamCanController>();
        // startPos equals slideIn.to, so the can's home is where the slide ends.
        can.startPos = panel.bottle.transform.localPosition;
        can.endPos = new Vector3(120, 150, 0);
        can.colObj = panel.machine;
        can.objToNotify = root;
        can.isHand = true;
        can.hand = Hand(panel.bottle);
        can.drop = Add(panel.bottle, "Drop", false);
        can.dropTxt = iceCream;
        // A named 1×1 texture, so look can print its name if a widget shows it.
        can.emptyBucket = new Texture2D(1, 1, TextureFormat.ARGB32, false) { name = "emptyBucket" };
        return panel;
    }

    static BasePanel Pouring() {
        // The prefab's name becomes each copy's name, so this is what the screen line and look
        // print.
        var root = Prefab("Pouring1");
        PouringScene panel = root.AddComponent<PouringScene>();
        GameObject glass = Glass(root);
        // The glass's scale and rotation tweens stay off until played.
        Tween<TweenScale>(glass).to = new Vector3(1.1f, 1.1f, 1);
        Tween<TweenRotation>(glass).to = new Vector3(0, 0, 10);
        GameObject milk = Add(glass, "Milk", false);
        panel.flavor = Texture(glass, "Flavor", false);
        panel.drop = Texture(glass, "Drop", false);
        panel.animationTxt = Add(glass, "AnimationTxt", false);
        panel.animationTxt.AddComponent<UI2DSprite>();
        // The animation starts disabled as well as hidden.
        panel.animationTxt.AddComponent<UI2DSpriteAnimation>().enabled = false;
        panel.topBar = Add(root, "TopBar", false);
        // Seven slots bound to BottleItemClicked, each passing its own slot.
        panel.flavors = Slots(panel.topBar, 7, panel, "BottleItemClicked");
        panel.nextBtn = Button(root, "NextBtn", panel, "NextBtnClicked", false);
        panel.particles = Particles(root, "Particles");

        GameObject milkTool = Draggable(root, "MilkTool", new Vector3(-300, -100, 0));
        ToolController tool = milkTool.AddComponent<ToolController>();
        tool.startPos = milkTool.transform.localPosition;
        tool.endPos = new Vector3(-120, 150, 0);
        tool.colObj = glass;
        tool.objToNotify = root;
        tool.isHand = true;
        tool.hand = Hand(milkTool);
        tool.milkParticle = Particles(milkTool, "MilkParticle");
        tool.milk = milk;
        tool.isAlpha = true;
        tool.txt = Texture(milkTool, "Txt");
        // Once played, Txt fades from TweenAlpha's default of 1 down to 0.
        Tween<TweenAlpha>(tool.txt).to = 0;

        panel.bottle = Draggable(root, "Bottle", new Vector3(300, -100, 0), false);
        BottleController bottle = panel.bottle.AddComponent<BottleController>();
        bottle.startPos = panel.bottle.transform.localPosition;
        bottle.endPos = new Vector3(120, 150, 0);
        bottle.colObj = glass;
        bottle.objToNotify = root;
        // These are the same objects as panel.drop and panel.flavor, so the bottle and the panel
        // work on one pair of widgets.
        bottle.drop = panel.drop;
        bottle.dropTxt = panel.flavor;

        panel.spoon = Add(root, "Spoon", false);
        // stir sends SpoonDragged and SpoonDraggedEnd to this object, and reaches it only once it
        // is active.
        SpoonController spoon = panel.spoon.AddComponent<SpoonController>();
        spoon.timeValue = 3;
        // Offsets of 100 units along each axis, in both directions.
        spoon.xPos = new Vector3(100, 0, 0);
        spoon.xPosNeg = new Vector3(-100, 0, 0);
        spoon.yPos = new Vector3(0, 100, 0);
        spoon.yPosNeg = new Vector3(0, -100, 0);
        spoon.items = glass;
        spoon.anim = panel.animationTxt;
        spoon.isMilk = true;
        spoon.milk = milk;
        spoon.drop = panel.drop;
        spoon.obtToNotify = root;
        return panel;
    }

    static BasePanel Icing() {
        var root = Prefab("IcingScene");
        IcingScene panel = root.AddComponent<IcingScene>();
        GameObject glass = Glass(root);
        panel.flavor = Texture(glass, "Flavor");
        panel.coffeTxt = Texture(glass, "CoffeTxt");
        // Fill 0 starts it empty; the jug below gets the same widget as its milkTxt.
        panel.coffeTxt.GetComponent<UITexture>().fillAmount = 0;
        panel.iceTxt = Popping(glass, "IceTxt");
        panel.topBar = Add(root, "TopBar", false);
        // Thirteen slots bound to IcingItemClicked, each passing its own slot.
        panel.icings = Slots(panel.topBar, 13, panel, "IcingItemClicked");
        panel.nextBtn = Button(root, "NextBtn", panel, "NextBtnClicked", false);

        GameObject jugObject = Draggable(root, "Jug", new Vector3(-300, -100, 0));
        MilkController jug = jugObject.AddComponent<MilkController>();
        jug.startPos = jugObject.transform.localPosition;
        jug.endPos = new Vector3(-120, 150, 0);
        jug.colObj = glass;
        jug.objToNotify = root;
        jug.isHand = true;
        jug.hand = Hand(jugObject);
        // The chained assignment gives the jug and the panel one particle object.
        jug.milkParticle = panel.milkParticles = Particles(jugObject, "MilkParticles");
        jug.milkTxt = panel.coffeTxt;
        return panel;
    }

    static BasePanel Decoration() {
        var root = Prefab("Decoration");
        Decoration panel = root.AddComponent<Decoration>();
        // UIPanel here reports the screen's size as its width and height.
        root.AddComponent<UIPanel>();
        panel.cup = Add(root, "Cup");
        panel.flavor = Texture(panel.cup, "Flavor");
        panel.icingTxt = Texture(panel.cup, "IcingTxt");
        panel.strawTxt = Popping(panel.cup, "StrawTxt");
        panel.lollyTxt = Popping(panel.cup, "LollyTxt");
        panel.stripTxt = Popping(panel.cup, "StripTxt");
        panel.adonTxt = Texture(panel.cup, "AdonTxt", false);
        panel.confettiParticles = Particles(root, "ConfettiParticles");

        panel.topBar1 = Add(root, "TopBar1");
        // Only the straws grid starts active; the other three stay hidden until their tab is
        // tapped.
        GameObject straws = Add(panel.topBar1, "Straws"), lollies = Add(panel.topBar1, "Lollies", false),
            sprinkles = Add(panel.topBar1, "Sprinkles", false), strips = Add(panel.topBar1, "Strips", false);
        panel.straws = Slots(straws, 7, panel, "StrawItemClicked");
        panel.lollies = Slots(lollies, 8, panel, "LollyItemClicked");
        panel.sprinkles = Slots(sprinkles, 9, panel, "SprinkleItemClicked");
        panel.strips = Slots(strips, 10, panel, "StripItemClicked");
        GameObject tabs = Add(panel.topBar1, "Tabs");
        // Each tab passes its own grid first and the other three after it, so ButtonsClicked is
        // called with four GameObjects.
        Button(tabs, "StrawsTab", panel, "ButtonsClicked", true, straws, lollies, sprinkles, strips);
        Button(tabs, "LolliesTab", panel, "ButtonsClicked", true, lollies, straws, sprinkles, strips);
        Button(tabs, "SprinklesTab", panel, "ButtonsClicked", true, sprinkles, straws, lollies, strips);
        Button(tabs, "StripsTab", panel, "ButtonsClicked", true, strips, straws, lollies, sprinkles);

        panel.buttons1 = Add(root, "Buttons1");
        panel.deleteBtn = Button(panel.buttons1, "DeleteBtn", panel, "DeleteBtnClicked", false);
        // NextBtn1 gets no click binding, unlike NextBtn2.
        panel.nextBtn1 = Add(panel.buttons1, "NextBtn1", false);
        panel.nextBtn2 = Button(panel.buttons1, "NextBtn2", panel, "NextBtnTwoClicked");
        // Array elements are remapped on copy, so each screen copy hides its own bars.
        panel.itemsToHide = new[] { panel.topBar1, panel.buttons1 };
        panel.finalBtns = Add(root, "FinalBtns", false);
        Button(panel.finalBtns, "HomeBtn", panel, "HomeBtnClicked");
        Button(panel.finalBtns, "RateUsBtn", panel, "RateUsBtnClicked");
        Button(panel.finalBtns, "ShareBtn", panel, "ShareBtnClicked");

        GameObject paint = Add(root, "EatingPaint");
        // The renderer goes on first, since InitializeEverything reads GetComponent<Renderer>().
        paint.AddComponent<Renderer>();
        panel.mpaint = paint.AddComponent<EatingPaint>();
        // Added disabled, so showing the screen's copy leaves the painter off until the panel
        // enables it.
        panel.mpaint.enabled = false;
        return panel;
    }

    static GameObject Prefab(string name) {
        var root = new GameObject(name);
        // Inactive, so no component added to it or its children wakes, and tag and type searches
        // skip it. Only PushPanel's copy is switched on.
        root.SetActive(false);
        return root;
    }

    static GameObject Add(GameObject parent, string name, bool active = true) {
        var go = new GameObject(name);
        // Parenting comes before SetActive. A child added with active false stays hidden even
        // after its screen's copy is activated; with true it follows its parent.
        go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static GameObject Button(GameObject parent, string name, MonoBehaviour target, string method, bool active = true, params object[] args) {
        // With no extra arguments, params gives an empty array, which ClickBinding turns into a
        // call without arguments.
        return Bind(Add(parent, name, active), target, method, args);
    }

    static GameObject Bind(GameObject button, MonoBehaviour target, string method, params object[] args) {
        ClickBinding binding = button.AddComponent<ClickBinding>();
        binding.target = target;
        binding.method = method;
        binding.args = args;
        return button;
    }

    /// <summary>Item slots "1".."count", each with its lock overlay as child 0.</summary>
    static GameObject[] Slots(GameObject grid, int count, MonoBehaviour panel, string method) {
        var slots = new GameObject[count];
        for (int i = 0; i < count; i++) {
            slots[i] = Add(grid, (i + 1).ToString());
            Add(slots[i], "Lock");
            // Each slot passes itself as the single argument, which a copy remaps to the copied
            // slot.
            Bind(slots[i], panel, method, slots[i]);
        }
        return slots;
    }

    static GameObject Texture(GameObject parent, string name, bool active = true) {
        GameObject go = Add(parent, name, active);
        go.AddComponent<UITexture>();
        return go;
    }

    static GameObject Popping(GameObject parent, string name) {
        GameObject go = Texture(parent, name, false);
        // Once played, the scale runs from zero to TweenScale's default of one, so the texture
        // grows into view.
        Tween<TweenScale>(go).from = Vector3.zero;
        return go;
    }

    static GameObject Particles(GameObject parent, string name) {
        // Particle objects start hidden.
        GameObject go = Add(parent, name, false);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    static GameObject Glass(GameObject root) {
        GameObject glass = Add(root, "Glass");
        // The collider makes the glass the drop target of the tools dragged onto it.
        glass.AddComponent<BoxCollider>();
        return glass;
    }

    /// <summary>A button that stays untappable and still until its panel arms it.</summary>
    static GameObject Pulsing(GameObject button) {
        button.AddComponent<BoxCollider>().enabled = false;
        Tween<TweenScale>(button).to = new Vector3(1.2f, 1.2f, 1);
        return button;
    }

    static GameObject Draggable(GameObject parent, string name, Vector3 start, bool active = true) {
        GameObject go = Texture(parent, name, active);
        go.transform.localPosition = start;
        // The collider lets Drag reach the object and carries the trigger check. UIDragObject
        // moves it by each OnDrag delta.
        go.AddComponent<BoxCollider>();
        go.AddComponent<UIDragObject>();
        // A tilt to -60 degrees and a fade to 0, both off until played.
        Tween<TweenRotation>(go).to = new Vector3(0, 0, -60);
        Tween<TweenAlpha>(go).to = 0;
        return go;
    }

    static GameObject Hand(GameObject parent) {
        GameObject hand = Add(parent, "Hand", false);
        // Once played, the hidden hand rises 100 units and turns 20 degrees.
        Tween<TweenPosition>(hand).to = new Vector3(0, 100, 0);
        Tween<TweenRotation>(hand).to = new Vector3(0, 0, 20);
        return hand;
    }

    static T Tween<T>(GameObject go) where T : UITweener {
        T tween = go.AddComponent<T>();
        // Off from the start, so nothing moves until a script plays it. Every tween here sits
        // under an inactive prefab root, so none has had an OnEnable.
        tween.enabled = false;
        return tween;
    }
}
