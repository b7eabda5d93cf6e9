// The scenes menu, game and shop, built from code as the editor would lay them out: the objects,
// tags, names, children and field values that the scripts read, with blank placeholder sprites
// and materials (no art). Objects and prefabs are named after the script they carry.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the three scenes in code for Engine, which runs the builder registered under a scene's
/// name when that scene loads. Each builder creates live objects directly and keeps templates
/// apart: helpers such as Effect, Sound, Half, Popup and PowerUp build an object and pass it to
/// Engine.Prefab, which takes it and its children out of the live list, so only the copies that
/// Instantiate makes appear on screen. Script fields are all filled while the builder runs, before
/// any Awake, so the first Awake and every later copy see them. Sprites and materials are blank and
/// carry only a name, which Show prints.
/// </summary>
public static class Scenes
{
    /// <summary>The one post-processing profile asset that every scene shares.</summary>
    public static PostProcessingProfile Profile = new PostProcessingProfile();

    public static void Register()
    {
        Engine.Register("menu", Menu);
        Engine.Register("game", Game);
        Engine.Register("shop", Shop);
    }

    /// <summary>Loads menu, the first scene, and starts its objects.</summary>
    public static void Start()
    {
        SceneManager.LoadScene("menu");
        // Engine applies a pending scene only at the end of a Frame, after that frame's Awake and
        // Start passes, so one frame is not enough for the new objects to be woken and started; a
        // dt of 0 lets no time pass and moves nothing.
        Engine.Frame(0);
        Engine.Frame(0);
    }

    static void Menu()
    {
        View();
        menu m = Obj("menu").AddComponent<menu>();
        // Add puts the Image on its own root object named soundIcon, and icon holds that object
        // rather than the Image.
        m.icon = Add<Image>("soundIcon").gameObject;
        m.soundE = new Sprite("soundOn");
        m.soundD = new Sprite("soundOff");
        // Gravity scale 0 and no starting velocity leave these three at x -5, 0 and 5 in Engine's
        // physics, inside the 20-unit window that the cut command measures from the camera at the
        // origin; being Untagged, they can only be cut by name.
        Breakable(Body("classic", "Untagged", 0, -5).AddComponent<modeDefault>());
        Breakable(Body("arcade", "Untagged", 0, 0).AddComponent<modeArcade>());
        Breakable(Body("shop", "Untagged", 0, 5).AddComponent<goShop>());
        Obj("adManager").AddComponent<adManager>();
        // Named and tagged sound, so a lookup by either name or tag finds it.
        Obj("sound", null, "sound").AddComponent<sound>();
        menelDance dance = Obj("menelDance").AddComponent<menelDance>();
        dance.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite("menel0");
        // Range(0, 28) makes menel0 to menel27; the renderer starts on menel0, the first of them.
        dance.frames = Enumerable.Range(0, 28).Select(i => new Sprite("menel" + i)).ToArray();
        dance.playSpeed = 0.1f;
        GameObject spinner = Obj("rotateAround");
        spinner.AddComponent<SpriteRenderer>().sprite = new Sprite("rays");
        spinner.AddComponent<rotateAround>().speed = 30;
        Blade();
    }

    static void Game()
    {
        // Only the game scene's camera carries an Animator.
        View().AddComponent<Animator>();
        GameObject background = Obj("background");
        background.AddComponent<SpriteRenderer>().sprite = new Sprite("background");
        background.AddComponent<Animator>();
        Obj("pupopup", null, "pupopup").AddComponent<Animator>();
        Obj("explodeScreen", null, "ES").AddComponent<Animator>();

        gameManager gm = Obj("gameManager").AddComponent<gameManager>();
        // The same shared Profile also goes to each power-up, so a vignette change made through
        // any of them is the one Show prints.
        gm.profile = Profile;
        GameObject lives = Obj("lives");
        gm.vodkaBar = new[] { lives };
        // Three Images, life0 to life2, all with the sprite named life and parented under lives,
        // the object that vodkaBar holds.
        gm.bottles = Enumerable.Range(0, 3).Select(i => Picture("life" + i, lives.transform, "life")).ToArray();
        foreach (Image life in gm.bottles)
        {
            life.color = new Color32(195, 195, 195, 255);
            life.gameObject.AddComponent<Animator>();
        }
        // counter starts at 0; record and timeCounter start empty.
        gm.counter = Tmp("counter", null, "0");
        gm.record = Tmp("record", null, "");
        gm.timeCounter = Tmp("timeCounter", null, "").gameObject;
        gm.puIcons = new[] { new Sprite("clockIcon"), new Sprite("ushankaIcon"), new Sprite("defenseIcon") };
        gm.puIcon = Add<Image>("puIcon").gameObject;
        // The power-up icon's Image starts disabled, so Show lists it as hidden.
        gm.puIcon.GetComponent<Image>().enabled = false;
        gm.popUp = Obj("popUp");
        Label("message", gm.popUp.transform, "");
        // Deactivating popUp also hides message, since activeInHierarchy checks the parent too.
        gm.popUp.SetActive(false);

        // Results panel; gameManager indexes its children 0 to 9 in this order.
        Transform panel = (gm.menuPanel = Obj("menuPanel")).transform;
        gm.menuPanel.AddComponent<Animator>();
        Tmp("title", panel, "Game over");
        Tmp("time", panel, "");
        Tmp("points", panel, "");
        Tmp("powerUps", panel, "");
        Picture("restartButton", panel, "restart").gameObject.SetActive(false);
        Picture("menuButton", panel, "menu").gameObject.SetActive(false);
        Picture("nextButton", panel, "next");
        Label("vodkaPoints", panel, "").gameObject.SetActive(false);
        // level is child 8; it holds levelBack, levelFill and xp, and levelNumber sits one step
        // lower, under levelFill.
        GameObject level = Obj("level", panel);
        Picture("levelBack", level.transform, "levelBack");
        Label("levelNumber", Picture("levelFill", level.transform, "levelFill").transform, "");
        Label("xp", level.transform, "");
        level.SetActive(false);
        Picture("doubleButton", panel, "double").gameObject.SetActive(false);
        // With the panel inactive, none of its ten children are found by Find, cut or Show until
        // it is activated.
        gm.menuPanel.SetActive(false);

        VodkaGenerator generator = Obj("VodkaGenerator").AddComponent<VodkaGenerator>();
        // The bottle falls at half gravity and is tagged bottle, so cut can target it by tag as
        // well as by the name Vodka.
        GameObject bottle = Body("Vodka", "bottle", 0.5f, 0);
        Breakable(bottle.AddComponent<Vodka>());
        bottle.GetComponent<Vodka>().getPoint = Popup("getPoint", "");
        Engine.Prefab(bottle);
        // Seven of the ten entries are the one bottle prefab, so a pick that weighs entries
        // equally gives the bottle 7 in 10 and each power-up 1 in 10.
        generator.objects = new[] { bottle, bottle, bottle, bottle, bottle, bottle, bottle, PowerUp<clock>("clock"), PowerUp<ushanka>("ushanka"), PowerUp<defenseSystem>("defenseSystem") };

        GameObject rocket = Body("missile", "missile", 0.5f, 0);
        missile m = rocket.AddComponent<missile>();
        m.rocketFX = Effect("rocketFX");
        // Instantiate copies component fields when it is called, so a component or field added to
        // a template after Prefab, as here, still reaches every later copy.
        m.rocketFX.AddComponent<destroyItself>();
        m.losePointsObj = Popup("losePoints", "-10");
        m.snd = Sound("rocketSnd");
        m.sndExplosion = Sound("rocketExplosionSnd");
        // flame becomes child 0 and explosion child 1 in the order added, so GetChild(1) below is
        // the explosion, whose renderer starts off.
        Add<SpriteRenderer>("flame", rocket.transform).sprite = new Sprite("flame");
        Add<SpriteRenderer>("explosion", rocket.transform).sprite = new Sprite("explosion");
        rocket.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
        generator.rocket = Engine.Prefab(rocket);

        barrelShooter shooter = Obj("barrelShooter").AddComponent<barrelShooter>();
        // At y -8, within the 20-unit window below the camera.
        shooter.transform.position = new Vector3(0, -8, 0);
        GameObject b = Body("barrel", "Untagged", 1, 0);
        b.AddComponent<Animator>();
        barrel script = b.AddComponent<barrel>();
        script.explosion = Effect("explosion");
        script.impact = Effect("impact");
        script.hitSnd = Sound("hitSnd");
        script.explosionSnd = Sound("explosionSnd");
        GameObject extra = Obj("extraCounter", b.transform);
        extra.AddComponent<TextMeshPro>();
        extra.AddComponent<Animator>();
        extra.SetActive(false);
        // Prefab also takes extraCounter, the barrel's child, out of the live list.
        shooter.barrel = Engine.Prefab(b);
        Blade();
    }

    static void Shop()
    {
        View();
        shopController shop = Obj("shopController").AddComponent<shopController>();
        // Twelve titles for the twelve blades below; index i of one matches index i of the other.
        shop.title = new[] { "CLASSIC", "NEON", "BOTTLE", "FROST", "SPARK", "NEON II", "VODKA", "STORM", "NEON III", "GOLD", "RED STAR", "TSAR" };
        shop.blades = Enumerable.Range(0, 12).Select(ShopBlade).ToArray();

        // Item: its children 0 (panel: title, price, button with label, level) and 1 (frame);
        // the shop adds the blade as child 2.
        GameObject item = Obj("item");
        item.AddComponent<item>().snd = Sound("buySnd");
        Transform panel = Obj("panel", item.transform).transform;
        Tmp("title", panel, "");
        Label("price", panel, "");
        // The button's Text child, named label, reads BUY.
        Label("label", Picture("button", panel, "button").transform, "BUY");
        Label("level", panel, "");
        Add<SpriteRenderer>("frame", item.transform).sprite = new Sprite("frame");
        // item and all its children become one template, and each copy keeps the same child order.
        shop.Item = Engine.Prefab(item);

        shop.nextBtn = Picture("nextBtn", null, "next").gameObject;
        shop.prevBtn = Picture("prevBtn", null, "previous").gameObject;
        // prevBtn starts inactive while nextBtn stays active.
        shop.prevBtn.SetActive(false);
        shop.moneyCounter = Label("moneyCounter", null, "");
        shop.levelCounter = Label("levelCounter", null, "");
        shop.levelBar = Picture("levelBar", null, "levelBar");
    }

    static GameObject ShopBlade(int i)
    {
        GameObject blade = Obj("blade" + i);
        blade.AddComponent<TrailRenderer>();
        // i % 4 decides the extra script: blades 1, 5 and 9 get neonBlade with a blank trail
        // material, 2, 6 and 10 get vodkaBlade, and 0, 3, 4, 7, 8 and 11 carry only the trail.
        if (i % 4 == 1)
        {
            blade.AddComponent<neonBlade>().trailMat = new Material();
        }
        if (i % 4 == 2)
        {
            blade.AddComponent<vodkaBlade>();
        }
        return Engine.Prefab(blade);
    }

    static GameObject Obj(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        // SetParent keeps the world position, which for a new object is the origin, so under a
        // parent already moved the local position is the parent's negated: extraCounter under the
        // barrel at x 1 gets local x -1, and copies keep that, leaving it 1 unit left of each
        // barrel.
        g.transform.SetParent(parent);
        return g;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        // Every component gets its own new object with the given name.
        return Obj(name, parent).AddComponent<T>();
    }

    static GameObject View()
    {
        // Tagged MainCamera so Camera.main finds it; nothing here moves it, so it sits at the
        // origin that the cut command measures from.
        GameObject camera = Obj("camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        return camera;
    }

    /// <summary>
    /// Program's cut command finds the blade by this tag and uses this collider; the shop builder
    /// does not call Blade, so a cut there reports its target as not on screen.
    /// </summary>
    static void Blade()
    {
        GameObject blade = Obj("blade", null, "blade");
        blade.AddComponent<Collider2D>();
        blade.AddComponent<TrailRenderer>();
    }

    /// <summary>Something the blade cuts, at (x, 0); its rigid body's gravity as given.</summary>
    static GameObject Body(string name, string tag, float gravityScale, float x)
    {
        GameObject g = Obj(name, null, tag);
        g.transform.position = new Vector3(x, 0, 0);
        g.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        g.AddComponent<Collider2D>();
        // Gravity scale is set here; rigid bodies made elsewhere, as in Half, keep the default of
        // 1.
        g.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
        return g;
    }

    /// <summary>Sets the fields that modeDefault, modeArcade, goShop and Vodka share.</summary>
    static void Breakable(dynamic bottle)
    {
        bottle.hitFx = Effect("hitFx");
        bottle.top = Half("top");
        bottle.bottom = Half("bottom");
        bottle.breakSound = Sound("breakSound");
    }

    static GameObject PowerUp<T>(string name) where T : MonoBehaviour, new()
    {
        // Power-ups fall at half gravity and share the tag PU; for clock the helpers make
        // clockEffect and clockSnd.
        GameObject g = Body(name, "PU", 0.5f, 0);
        dynamic pu = g.AddComponent<T>();
        pu.explodeEffect = Effect(name + "Effect");
        pu.profile = Profile;
        pu.snd = Sound(name + "Snd");
        return Engine.Prefab(g);
    }

    /// <summary>An effect whose particles enableParticles turns on.</summary>
    static GameObject Effect(string name)
    {
        GameObject g = Obj(name);
        g.AddComponent<enableParticles>();
        Add<SpriteRenderer>("particles", g.transform).sprite = new Sprite("particles");
        // The particles child starts inactive, so a fresh copy shows no particles in Show until
        // that child is activated.
        g.transform.GetChild(0).gameObject.SetActive(false);
        return Engine.Prefab(g);
    }

    /// <summary>A sound that plays once and removes itself.</summary>
    static GameObject Sound(string name)
    {
        GameObject g = Obj(name);
        g.AddComponent<destroyItself>();
        return Engine.Prefab(g);
    }

    static GameObject Half(string name)
    {
        GameObject g = Obj(name);
        g.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        // Unlike Body, the halves get no collider and keep the default gravity scale of 1.
        g.AddComponent<Rigidbody2D>();
        return Engine.Prefab(g);
    }

    static GameObject Popup(string name, string text)
    {
        GameObject g = Obj(name);
        // A world-space TextMeshPro, which Show prints through its fallback after TextMeshProUGUI.
        g.AddComponent<TextMeshPro>().text = text;
        return Engine.Prefab(g);
    }

    /// <summary>
    /// Show prints an Image with its sprite name, colour, fill amount and whether it is shown.
    /// </summary>
    static Image Picture(string name, Transform parent, string sprite)
    {
        Image image = Add<Image>(name, parent);
        image.sprite = new Sprite(sprite);
        return image;
    }

    /// <summary>
    /// Uses the legacy Text, which Show prints with its colour.
    /// </summary>
    static Text Label(string name, Transform parent, string text)
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// A UI TextMeshProUGUI, which Show prints as its text alone.
    /// </summary>
    static TextMeshProUGUI Tmp(string name, Transform parent, string text)
    {
        TextMeshProUGUI label = Add<TextMeshProUGUI>(name, parent);
        label.text = text;
        return label;
    }
}
