/*
 * Builds every scene in code and pairs each scene name with a builder action; Launch hands that
 * list to Engine.Begin. The main menu creates the managers, the sound sources, a star-effect pool
 * and menu graphics that start transparent, with chapter and sound buttons. Each chapter scene
 * gets twelve stage buttons and a back button. Every stage gets the same layout of stars, a ball
 * and physics pieces. Small helpers make positioned, tagged objects, the camera, UI graphics with
 * optional buttons, and pieces that carry a sprite, a collider and a rigidbody.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes from the project's classes, with their public fields and buttons set
/// as the scene files would set them. Build order: MainMenu, Chapter1..4, Stage_1..48.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Returns 53 entries, 1 menu plus 4 chapters plus 48 stages, with MainMenu at index 0.
    /// </summary>
    public static List<(string name, Action build)> BuildOrder()
    {
        var order = new List<(string, Action)> { ("MainMenu", MainMenu) };
        for (int c = 1; c <= 4; c++)
        {
            // A for loop shares one variable across iterations, so each lambda needs its own copy.
            // Without the copy, every chapter entry would call Chapter(5), the value after the
            // loop ends.
            int chapter = c;
            order.Add(("Chapter" + c, () => Chapter(chapter)));
        }
        for (int n = 1; n <= 48; n++)
        {
            // Same capture copy: without it, every stage entry would build Stage(49).
            int stage = n;
            order.Add(("Stage_" + n, () => Stage(stage)));
        }
        return order;
    }

    /// <summary>Starts the game: a new launch that loads the main menu.</summary>
    public static void Launch() => Engine.Begin(BuildOrder());

    static void MainMenu()
    {
        MainCamera();
        // Before AudioManager, so a saved mute is applied before the music starts.
        MainMenuManager menu = Obj("MainMenuManager").AddComponent<MainMenuManager>();
        // The remaining managers and the sound sources are made in this scene only.
        Obj("StageClearManager").AddComponent<StageClearManager>();
        Obj("GooglePlay").AddComponent<GooglePlay>();
        GameObject audioObj = Obj("AudioManager");
        AudioManager audio = audioObj.AddComponent<AudioManager>();
        // Each sound is a child object of AudioManager, so the sources stay with it when it is
        // kept across scenes.
        audio.Snd_BG = Sound("Snd_BG", audioObj);
        audio.Snd_StarGet = Sound("Snd_StarGet", audioObj);
        audio.Snd_StageClear = Sound("Snd_StageClear", audioObj);
        audio.Snd_WallSelect = Sound("Snd_WallSelect", audioObj);
        audio.Snd_Die = Sound("Snd_Die", audioObj);
        audio.Snd_InteractBtnClick = Sound("Snd_InteractBtnClick", audioObj);
        audio.Snd_MenuBtnClick = Sound("Snd_MenuBtnClick", audioObj);
        Obj("AdManager").AddComponent<AdManager>();

        // One prefab serves as the pool's template and as the menu's own effect object. The pool
        // makes its 10 copies at Start.
        GameObject star = StarEffectPrefab();
        EZObjectPool pool = Obj("StarEffectPool").AddComponent<EZObjectPool>();
        pool.Template = star;
        pool.PoolSize = 10;
        menu.starEffectPool = pool;
        menu.starEffectObj = star;
        menu.starEffectTf = Obj("StarEffectTf", 0, -6).transform;

        // Everything fades in from transparent.
        menu.titleText = UI<Text>("TitleText", null, 0);
        // Each text and image is stored on the menu with alpha 0.
        menu.titleText2 = UI<Text>("TitleText2", null, 0);
        menu.chapter1Text = UI<Text>("Chapter1Text", null, 0);
        menu.chapter2Text = UI<Text>("Chapter2Text", null, 0);
        menu.chapter3Text = UI<Text>("Chapter3Text", null, 0);
        menu.chapter4Text = UI<Text>("Chapter4Text", null, 0);
        menu.mainMenuImagesList = new[] { UI<Image>("MainMenuImage", null, 0) };
        menu.chapter2Images = new[] { UI<Image>("Chapter2Image", null, 0) };
        menu.chapter3Images = new[] { UI<Image>("Chapter3Image", null, 0) };
        menu.chapter4Images = new[] { UI<Image>("Chapter4Image", null, 0) };
        // Chapter 1's button is created unlocked and is not stored on the menu. Chapters 2 to 4
        // are locked, and their Button components are stored on the menu so it can change them.
        UI<Image>("Chapter1Btn", () => menu.Chapter_Btn("Chapter1"), 1);
        menu.chapter2Btn = Locked(UI<Image>("Chapter2Btn", () => menu.Chapter_Btn("Chapter2"), 1));
        menu.chapter3Btn = Locked(UI<Image>("Chapter3Btn", () => menu.Chapter_Btn("Chapter3"), 1));
        menu.chapter4Btn = Locked(UI<Image>("Chapter4Btn", () => menu.Chapter_Btn("Chapter4"), 1));

        // A sound button mutes and shows its X icon; the X icon unmutes and hides itself.
        menu.SoundEffectBtn = UI<Image>("SoundEffectBtn", () => { menu.SoundEffectBtnControl(true); menu.SoundEffectXBtn.gameObject.SetActive(true); }, 0);
        // These lambdas read the X-button fields only when clicked, so the sound button on the
        // line above can refer to SoundEffectXBtn before this line assigns it.
        menu.SoundEffectXBtn = UI<Image>("SoundEffectXBtn", () => { menu.SoundEffectBtnControl(false); menu.SoundEffectXBtn.gameObject.SetActive(false); }, 0);
        menu.BGSoundBtn = UI<Image>("BGSoundBtn", () => { menu.BGSoundBtnControl(true); menu.BGSoundXBtn.gameObject.SetActive(true); }, 0);
        menu.BGSoundXBtn = UI<Image>("BGSoundXBtn", () => { menu.BGSoundBtnControl(false); menu.BGSoundXBtn.gameObject.SetActive(false); }, 0);
        menu.AchievementBtn = UI<Image>("AchievementBtn", menu.AchievementBtnControl, 0);
        // These two buttons are fully visible and call the menu's test methods.
        UI<Image>("TestDeletAllKeys", menu.TestDeletAllKeys, 1);
        UI<Image>("TestAllClear", menu.TestAllClear, 1);
    }

    static void Chapter(int chapter)
    {
        MainCamera();
        GameManeger gm = Obj("GameManeger").AddComponent<GameManeger>();
        // Chapter c lists stages 12c−11 through 12c; for example, chapter 2 gives Stage_13 to
        // Stage_24.
        for (int n = chapter * 12 - 11; n <= chapter * 12; n++)
        {
            // The name is declared inside the loop body, so each button's lambda keeps its own
            // stage name.
            string stage = "Stage_" + n;
            UI<Image>(stage + "Btn", () => gm.NextStageBtn(stage), 1);
        }
        UI<Image>("BackBtn", () => gm.MenuBtn("MainMenu"), 1);
    }

    /// <summary>One layout for every stage: two stars, a hint arrow, the ball and one of each piece.</summary>
    public static void Stage(int stage)
    {
        // GameManeger is created first; the camera is then handed to it.
        GameManeger gm = Obj("GameManeger").AddComponent<GameManeger>();
        gm.mainCamera = MainCamera();
        // The clear panel is fully transparent black and starts inactive. The text, restart and
        // next buttons are parented to it, so they stay hidden until the panel is switched on.
        Image panel = UI<Image>("StageClearPanel", null, 0);
        panel.color = new Color(0, 0, 0, 0);
        panel.gameObject.SetActive(false);
        gm.stageClearPanel = panel.gameObject;
        gm.stageClearText = UI<Text>("StageClearText", null, 1);
        // The position is set before parenting; setting Transform.parent keeps the world position.
        gm.stageClearText.transform.position = new Vector3(0, 5, 0);
        gm.stageClearText.transform.parent = panel.transform;
        UI<Image>("StartBtn", gm.StartBtn, 1);
        gm.replayBtn = UI<Image>("ReplayBtn", gm.ReplayBtn, 1).GetComponent<Button>();
        // Integer division maps a stage to its chapter: stage 12 gives 23/12 = 1, stage 13 gives
        // 24/12 = 2, stage 48 gives 59/12 = 4.
        UI<Image>("MenuBtn", () => gm.MenuBtn("Chapter" + ((stage + 11) / 12)), 1);
        UI<Image>("RestartBtn", gm.RestartStageBtn, 1).transform.parent = panel.transform;
        // The last stage gets no Next button, because the build order has no Stage_49.
        if (stage < 48)
            UI<Image>("NextBtn", () => gm.NextStageBtn("Stage_" + (stage + 1)), 1).transform.parent = panel.transform;
        // The stars sit at (−2, 2) and (2, 2). They are tagged "Star" with trigger colliders,
        // which is what Ball checks for on contact.
        gm.Stars = new[] { Star("Star1", -2, 2), Star("Star2", 2, 2) };
        gm.HintArrows = new[] { Obj("HintArrow", 0, 3, "HintArrow") };

        // The ball starts at (0, 4) with a circle collider, BallRigid, and a Ball holding its own
        // star-effect prefab.
        GameObject ball = Piece<CircleCollider2D>("Ball", 0, 4);
        ball.AddComponent<BallRigid>();
        ball.AddComponent<Ball>().starEffectObj = StarEffectPrefab();

        // Pieces are laid out on a grid: x at −3, −1, 1 and 3 on rows y = 0 and y = −2, and the
        // triangles at x = −2, 0 and 2 on row y = −4.
        Piece<BoxCollider2D>("WallControl", -3, 0).AddComponent<WallControl>();
        Piece<BoxCollider2D>("WallDisappear", -1, 0).AddComponent<WallDisappear>();
        GameObject ghost = Piece<BoxCollider2D>("WallGhost", 1, 0);
        // The ghost wall is drawn at half alpha.
        ghost.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
        ghost.AddComponent<WallGhost>();
        Piece<BoxCollider2D>("WallRigid", 3, 0).AddComponent<WallRigid>();
        Piece<BoxCollider2D>("WallRigidControl", -3, -2).AddComponent<WallRigidControl>();
        GameObject rotater = Piece<BoxCollider2D>("WallRotater", -1, -2);
        // Both rotater pieces carry a HingeJoint2D, which Show reports as motor on or off.
        rotater.AddComponent<HingeJoint2D>();
        rotater.AddComponent<WallRotater>();
        GameObject rotaterControl = Piece<BoxCollider2D>("WallRotaterControl", 1, -2);
        rotaterControl.AddComponent<HingeJoint2D>();
        rotaterControl.AddComponent<WallRotaterControl>();
        Piece<CircleCollider2D>("BallRigidControl", 3, -2).AddComponent<BallRigidControl>();
        Piece<PolygonCollider2D>("TriangleDissappear", -2, -4).AddComponent<TriangleDissappear>();
        Piece<PolygonCollider2D>("TriangleRigid", 0, -4).AddComponent<TriangleRigid>();
        Piece<PolygonCollider2D>("TriangleRigidControl", 2, -4).AddComponent<TriangleRigidControl>();
    }

    /// <summary>
    /// Objects default to the built-in "Untagged" tag and always sit on the z = 0 plane.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static Camera MainCamera()
    {
        // The "MainCamera" tag is what Camera.main finds, and the draggable pieces convert the
        // mouse position through it. The camera sits at z = −10, in front of the z = 0 plane.
        Camera cam = Obj("MainCamera", 0, 0, "MainCamera").AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    static AudioSource Sound(string name, GameObject parent)
    {
        GameObject go = Obj(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<AudioSource>();
    }

    /// <summary>A text or image of the given alpha; with an OnClick list it is also a button.</summary>
    static T UI<T>(string name, Action onClick, float alpha) where T : Graphic, new()
    {
        GameObject go = Obj(name);
        T graphic = go.AddComponent<T>();
        graphic.color = new Color(1, 1, 1, alpha);
        if (onClick != null)
            go.AddComponent<Button>().onClick.AddListener(onClick);
        return graphic;
    }

    /// <summary>
    /// Precondition: the image was built with an onClick, so it carries a Button.
    /// </summary>
    static Button Locked(Image image)
    {
        Button button = image.GetComponent<Button>();
        button.interactable = false;
        return button;
    }

    static GameObject StarEffectPrefab()
    {
        GameObject star = Engine.Prefab("StarEffect");
        star.AddComponent<SpriteRenderer>();
        star.AddComponent<Rigidbody2D>();
        star.AddComponent<StarEffect>();
        return star;
    }

    /// <summary>
    /// A star object gets a sprite, a trigger circle collider, the "Star" tag and the Star
    /// component.
    /// </summary>
    static GameObject Star(string name, float x, float y)
    {
        GameObject star = Obj(name, x, y, "Star");
        star.AddComponent<SpriteRenderer>();
        star.AddComponent<CircleCollider2D>().isTrigger = true;
        star.AddComponent<Star>();
        return star;
    }

    /// <summary>
    /// Every piece gets a sprite renderer, a collider of the given type and a Rigidbody2D, which
    /// the piece scripts fetch in Awake or Start.
    /// </summary>
    static GameObject Piece<TCollider>(string name, float x, float y) where TCollider : Collider2D, new()
    {
        GameObject go = Obj(name, x, y);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<TCollider>();
        go.AddComponent<Rigidbody2D>();
        return go;
    }
}
