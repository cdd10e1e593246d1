/*
 * Builds the objects of a scene when Engine.Load calls Build with the scene's name. Engine sets
 * its building flag around that call and awakens root objects only afterwards, so fields set here
 * after AddComponent are in place before any Awake. Only intro, menu and levels have their own
 * layouts; every numbered level gets the same one. Objects that scripts copy at run time, such as
 * menus, coins and the loading screen, are first built in the scene and then passed to
 * Engine.Prefab. Engine.Prefab takes each of them and its children out of the scene, while script
 * fields keep their references.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene's objects from the game's own classes, as the editor's scenes would hold them,
/// with blank placeholder art and sound that carry a name.
/// </summary>
public static class Scenes
{
    /// <summary>The build order: 0 "intro", 1 "menu", 2..41 the levels "1".."40", 42 "levels".</summary>
    public static readonly string[] Names =
        new[] { "intro", "menu" }.Concat(Enumerable.Range(1, 40).Select(i => i.ToString())).Append("levels").ToArray();

    /// <summary>Sets control_ball.comp in every level, as a desktop build's scenes would.</summary>
    public static bool comp;

    /// <summary>
    /// Any other name builds the level layout, including an unknown one.
    /// </summary>
    public static void Build(string name)
    {
        if (name == "intro")
            Intro();
        else if (name == "menu")
            Menu();
        else if (name == "levels")
            Map();
        else
            Level();
    }

    private static void Intro()
    {
        var intro = Obj("intro");
        intro.AddComponent<GUITexture>();
        var f = intro.AddComponent<fade>();
        f.images = Textures("logo", "studio");
        f.sec = 0.5f;
        f.st = 1;
    }

    private static void Menu()
    {
        // The controls menu is built first so the main menu can take it as a prefab. Its two
        // buttons are its children, so Engine.Prefab removes them along with it.
        var contmenu = Obj("controlsmenu");
        contmenu.AddComponent<guicontrols>().ctext = Textures("buttons", "tilt");
        Sound(contmenu, "click");
        Gui("levels", 650, 330, 200, 100, contmenu);
        Gui("controls", 650, 450, 200, 100, contmenu);
        var menu = Obj("menu");
        var main = menu.AddComponent<mainmenu>();
        main.pl = Gui("play", 400, 300, 200, 100);
        main.cont = Gui("controls", 400, 180, 200, 100);
        main.exit = Gui("exit", 400, 60, 200, 100);
        main.contmenu = Engine.Prefab(contmenu);
        main.zagl = Zagl();
        var score = menu.AddComponent<Scoreman>();
        score.loadbord = Gui("leaderboard", 850, 400, 100, 100);
        score.atciev = Gui("achievements", 850, 280, 100, 100);
        Sound(menu, "click");
        Obj("achivments").AddComponent<achivments>().id = "ACH_WELCOME";
        var fps = Obj("fps");
        fps.AddComponent<GUIText>();
        fps.AddComponent<NewBehaviourScript>();
    }

    private static void Map()
    {
        // The camera starts at x 1, over the first button. The first and next markers below stand
        // at x 1 and x 105.
        var cam = Obj("Main Camera", 1, 0, -10);
        cam.AddComponent<Camera>();
        var map = cam.AddComponent<levels>();
        Sound(cam, "click");
        // Button i sits at x = 1 + (i - 1) * 2.6, so button 1 is at 1 and button 40 at 102.4. Each
        // button is 2 by 2 and has a collider and a two-material renderer.
        map.buttons = Enumerable.Range(1, 40).Select(i =>
        {
            var button = Solid(i.ToString(), 1 + (i - 1) * 2.6f, 0, 2, 2);
            button.AddComponent<Renderer>().materials = new[] { new Material(), new Material() };
            return button;
        }).ToArray();
        map.arrow = Gui("arrow", 450, 520, 100, 60);
        map.first = Obj("first", 1, 0, -10).transform;
        map.next = Obj("next", 105, 0, -10).transform;
        map.ri = new Texture("arrow right");
        map.le = new Texture("arrow left");
        map.nums = Enumerable.Range(1, 40).Select(i => new Texture("number " + i)).ToArray();
        map.stars = Textures("stars 0", "stars 1", "stars 2", "stars 3");
        map.locktext = new Texture("lock");
        map.back = new Texture("back");
        map.zagl = Zagl();
        map.sk = new GUISkin();
        Sound(Obj("music", tag: "muss"), "music");
        // Builds two islands, named "1" and "2", each with five GUI parts at x 300 or 600.
        for (var n = 1; n <= 2; n++)
        {
            var island = Obj(n.ToString());
            var man = island.AddComponent<levelman>();
            man.st = new Texture("star");
            man.lockt = new Texture("lock");
            foreach (var part in new[] { "num", "star1", "star2", "star3", "iland" })
                Gui(part, n * 300, 400, 60, 60, island);
        }
        Obj("achivmentslevels").AddComponent<achivmentslevels>().id = "ACH_ALL_STARS";
    }

    private static void Level()
    {
        // All scripts with an eff field share this one effect prefab, and the three menus share
        // one loading-screen prefab.
        var effect = Engine.Prefab(Obj("effect"));
        var zagl = Zagl();

        // The win, lose and pause menus are built as ordinary objects with their buttons as
        // children. They are then given as prefabs to the door and to the ball.
        var win = Obj("winmenu");
        var guiwin = win.AddComponent<GUIWin>();
        guiwin.star = new Texture("star");
        guiwin.nums = Enumerable.Range(0, 10).Select(i => new Texture("digit " + i)).ToArray();
        guiwin.zagl = zagl;
        Sound(win, "click");
        Gui("levels", 200, 100, 150, 80, win);
        Gui("update", 425, 100, 150, 80, win);
        Gui("play", 650, 100, 150, 80, win);
        // All nine parts get the same inset, (400, 300, 50, 50).
        foreach (var part in new[] { "en1", "en2", "pr1", "pr2", "co1", "co2", "star1", "star2", "star3" })
            Gui(part, 400, 300, 50, 50, win);
        var lose = Obj("losemenu");
        lose.AddComponent<GUIlose>().zagl = zagl;
        Sound(lose, "click");
        Gui("levels", 300, 100, 150, 80, lose);
        Gui("update", 550, 100, 150, 80, lose);
        var pause = Obj("pausemenu");
        var guip = pause.AddComponent<guipause>();
        guip.ctext = Textures("buttons", "tilt");
        guip.zagl = zagl;
        Sound(pause, "click");
        Gui("levels", 200, 250, 150, 80, pause);
        Gui("controls", 425, 250, 150, 80, pause);
        Gui("play", 650, 250, 150, 80, pause);

        // The door is a 1 by 2 trigger at x 100, short of the princess at 105.
        var door = Solid("Door", 100, 1, 1, 2, true);
        door.AddComponent<Renderer>().material.mainTexture = new Texture("door closed");
        door.AddComponent<AudioSource>();
        var windoor = door.AddComponent<WinDoor>();
        windoor.doortex = new Texture("door open");
        windoor.menu = Engine.Prefab(win);
        windoor.menulose = Engine.Prefab(lose);
        windoor.audiowin = Clip("win");
        windoor.audiolose = Clip("lose");

        // The player is a 1 by 1 body at (0, 1) tagged Player, and its comp is copied from
        // Scenes.comp.
        var player = Body("Player", 0, 1, "Player");
        var ball = player.AddComponent<control_ball>();
        ball.comp = comp;
        Sound(player, "ball");
        player.AddComponent<Renderer>();
        player.AddComponent<balleffect>().tex = Textures("face 0", "face 1", "face 2", "face 3", "face 4", "face 5");
        ball.pad = Enumerable.Range(0, 9).Select(i => Clip("impact " + i)).ToArray();
        ball.hirt = Clip("hurt");
        ball.jump = Clip("jump");
        ball.hirtt = new Texture("heart");
        ball.pusemenu = Engine.Prefab(pause);
        // Positions are in tenths of the screen: left and right near the bottom-left corner, jump
        // at 8.5 near the bottom right.
        ball.leftj = Stick("left", 0.5f, 0.5f);
        ball.rightj = Stick("right", 2, 0.5f);
        ball.jumpj = Stick("jumpj", 8.5f, 0.5f);
        Stick("overviev", 8.5f, 3);
        Gui("pause", 900, 500, 80, 80);
        var cam = Obj("Main Camera", 0, 1, -10);
        cam.AddComponent<Camera>().orthographicSize = 10.5f;
        cam.AddComponent<camera>();

        Solid("ground", 50, 0, 120, 1);
        Solid("platform1", 10, 4, 4, 1).tag = "smal";
        Solid("platform2", 18, 4, 4, 1).tag = "smal";
        // The coin template gets its tag and script before Engine.Prefab takes it out of the scene
        // for Coininst.
        var coinPrefab = Solid("coin", 0, 0, 1, 1, true);
        coinPrefab.tag = "Coin";
        coinPrefab.AddComponent<coin>().eff = effect;
        Obj("coins").AddComponent<Coininst>().c = Engine.Prefab(coinPrefab);

        // The prisoner template is finished the same way, then given to the prison at x 45.
        var prisonerPrefab = Body("prisoner", 0, 0);
        prisonerPrefab.AddComponent<prisoner>();
        Sound(prisonerPrefab, "hop");
        var cell = Solid("prison", 45, 1, 1, 1, true);
        cell.tag = "Prison";
        var jail = cell.AddComponent<prison>();
        jail.eff = effect;
        jail.prisoner = Engine.Prefab(prisonerPrefab);

        Solid("ledge", 30, 8, 8, 1);
        Body("enemy", 30, 9, "Enemy").AddComponent<control_ii>().eff = effect;
        Solid("flyledge", 40, 10.5f, 8, 1);
        Body("flyer", 40, 11.5f, "Enemy").AddComponent<control_iifly>();
        var wall = Solid("finalwall", 95, 2, 1, 4);
        wall.AddComponent<final_wall>().eff = effect;
        var boss = Body("boss", 85, 1, "Enemy");
        Sound(boss, "boss hit");
        var bossScript = boss.AddComponent<control_ii_boss>();
        bossScript.eff = effect;
        bossScript.finalwall = wall;

        Solid("mine", 55, 0.75f, 1, 0.5f, true).AddComponent<explode>().eff = effect;
        var crate = Body("crate", 60, 1);
        crate.AddComponent<Renderer>();
        var box = crate.AddComponent<damaged>();
        box.explosive = true;
        box.particles = effect;
        box.text = Textures("crate 0", "crate 1", "crate 2");
        var floor = Body("badfloor", 65, 3);
        floor.rigidbody.isKinematic = true;
        floor.AddComponent<AudioSource>();
        var bad = floor.AddComponent<badfloor>();
        bad.sec = 1;
        bad.coll = Clip("crack");
        bad.breack = Clip("break");
        // The lift has two children: a target at y 8, six units above it, and the moving platform
        // at its own height.
        var lift = Obj("lift", 70, 2);
        Obj("movedtar", 70, 8).transform.parent = lift.transform;
        Body("movedplatform", 70, 2).transform.parent = lift.transform;
        lift.AddComponent<floormoved>();
        // The die zone is a 200-wide trigger at y -10, below the ground.
        Solid("diezone", 50, -10, 200, 2, true).AddComponent<Diezone>();
        Solid("help", 2, 1, 4, 4, true).AddComponent<help>().slides =
            new[] { Gui("slide1", 100, 300, 300, 150).gameObject, Gui("slide2", 500, 300, 300, 150).gameObject };
        var sky = Obj("clouds", 50, 20);
        sky.AddComponent<ParticleEmitter>();
        sky.AddComponent<clouds>();
        Solid("princess", 105, 1, 1, 1).AddComponent<princes>();
        // Its zero inset is left to GUICorrectionforload, which gets 4 for xp and yp and 2 for xs
        // and ys.
        var image = Gui("loadimage", 0, 0, 0, 0).gameObject.AddComponent<GUICorrectionforload>();
        image.xp = image.yp = 4;
        image.xs = image.ys = 2;
    }

    /// <summary>
    /// Every helper below starts here, so each object gets a tag (Untagged by default) and a
    /// position. Only cameras set z.
    /// </summary>
    private static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Scale carries the size, such as the ground's 120 by 1. The collider is a trigger only when
    /// asked for.
    /// </summary>
    private static GameObject Solid(string name, float x, float y, float width, float height, bool trigger = false)
    {
        var go = Obj(name, x, y);
        go.transform.localScale = new Vector3(width, height, 1);
        go.AddComponent<Collider>().isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// Body builds a 1 by 1 solid with a Rigidbody. It sets the tag afterwards, because Solid
    /// always leaves Untagged.
    /// </summary>
    private static GameObject Body(string name, float x, float y, string tag = "Untagged")
    {
        var go = Solid(name, x, y, 1, 1);
        go.tag = tag;
        go.AddComponent<Rigidbody>();
        return go;
    }

    /// <summary>
    /// The texture is named after the object, and Show prints that name. When a parent is given,
    /// the part leaves the scene with its parent once the parent becomes a prefab.
    /// </summary>
    private static GUITexture Gui(string name, float x, float y, float width, float height, GameObject parent = null)
    {
        var go = Obj(name);
        go.transform.parent = parent?.transform;
        var gui = go.AddComponent<GUITexture>();
        gui.texture = new Texture(name);
        gui.pixelInset = new Rect(x, y, width, height);
        return gui;
    }

    // An on-screen button laid out by GUICorrection in tenths of the screen, 1.5 tenths of the
    // height square.
    private static Joystick Stick(string name, float xp, float yp)
    {
        // The zero inset is left to GUICorrection, and fixedsize is turned on.
        var stick = Gui(name, 0, 0, 0, 0).gameObject;
        var layout = stick.AddComponent<GUICorrection>();
        layout.xp = xp;
        layout.yp = yp;
        layout.xs = layout.ys = 1.5f;
        layout.fixedsize = true;
        return stick.AddComponent<Joystick>();
    }

    /// <summary>
    /// Each call builds a new loading screen, takes it out of the scene and returns it for a
    /// script's field.
    /// </summary>
    private static GameObject Zagl()
    {
        var zagl = Obj("zagl");
        zagl.AddComponent<GUITexture>().texture = new Texture("loading");
        return Engine.Prefab(zagl);
    }

    private static Texture[] Textures(params string[] names) => names.Select(n => new Texture(n)).ToArray();

    /// <summary>
    /// Every clip has the given name and a length of 0.1.
    /// </summary>
    private static AudioClip Clip(string name) => new AudioClip(name, 0.1f);

    /// <summary>
    /// Each call adds a new AudioSource holding a clip with the given name.
    /// </summary>
    private static void Sound(GameObject go, string clip) => go.AddComponent<AudioSource>().clip = Clip(clip);
}
