/*
 * Builds the game's scene in code: cameras and managers, the UI buttons and splash, the title
 * objects, and twelve constellation frames under GameManager. The fields set here are what the
 * game's components and Player read later, such as CamMgr's cameras, UIManager's button references
 * and each frame's label InputField. Object names matter because Player finds buttons, Labels,
 * OpenScreen, Record and Purchaser with GameObject.Find. Creation order matters too, because Frame
 * derives each constellation's sky position and its label's number from how many frames already
 * exist.
 */
using System.Linq;
using CompleteProject;
using Game;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene as the engine would load it: the objects, their components and the
/// fields an inspector would set. Art and sounds are blank placeholders.
/// </summary>
public static class Scene
{
    public static void Load()
    {
        // Build is handed to the engine to run rather than called here.
        Engine.LoadScene(Build);
    }

    static void Build()
    {
        // Every camera sits at the origin looking along +z; a ViewCam turns with its constellation.
        GameObject mobile = Make("MobileCamera", null);
        // The MainCamera tag marks the phone camera as the scene's main camera.
        mobile.tag = "MainCamera";
        Camera mobileCam = mobile.AddComponent<Camera>();
        // CheckObj is a child of the camera, so the triangle moves with the view, which
        // Player.Align relies on when it re-reads star positions after each turn.
        GameObject checkObj = Make("CheckObj", mobile.transform);
        checkObj.AddComponent<CheckObj>();
        checkObj.AddComponent<MeshRenderer>();
        checkObj.AddComponent<MeshFilter>();
        Make("InputRay", mobile.transform).AddComponent<InputRayObj>();
        CamMgr camMgr = Make("CamMgr", null).AddComponent<CamMgr>();
        // MainCam and MobileCamera are the same camera, while the Cardboard camera is a separate
        // object.
        camMgr.MainCam = mobileCam;
        camMgr.MobileCamera = mobileCam;
        camMgr.CardboardMainCam = Make("CardboardCamera", null).AddComponent<Camera>();
        Make("GazeInput", null).AddComponent<CameraMiddleInputManager>();
        Make("StringManager", null).AddComponent<StringManager>();

        GameObject sound = Make("SoundManager", null);
        // Six AudioSources are added to SoundManager in this order, each with its own clip.
        foreach (string clip in new string[] { "pick1", "pick2", "pick3", "pick4", "appear", "lion" })
        {
            sound.AddComponent<AudioSource>().clip = Clip(clip);
        }
        // The four clips in soundClipArray are separate from the six clips on the AudioSources.
        sound.AddComponent<SoundManager>().soundClipArray = new AudioClip[] { Clip("splash"), Clip("arrow"), Clip("ram"), Clip("bull") };

        GameObject lines = Make("LineRenderLogic", null);
        lines.AddComponent<LineRenderLogic>();
        GameObject line = Make("LineRenderObj", lines.transform);
        line.AddComponent<LineRenderer>();
        line.AddComponent<LineRenderGradient>();
        Make("Purchaser", null).AddComponent<Purchaser>();

        GameObject ui = Make("UI", null);
        UIManager uiManager = ui.AddComponent<UIManager>();
        GameObject gameUI = Make("GameUI", ui.transform);
        // The object name is what Player's buttons map finds, and the second argument is the
        // StaticString id, so Unlock shows the string "UnlockCurrent".
        Button(gameUI, "NextStep", "NextStep");
        Button(gameUI, "Unlock", "UnlockCurrent");
        // EditMode gets no StaticString, and UIManager.RefreshEditorModeText sets its text through
        // this returned Text.
        uiManager.editModeText = Button(gameUI, "EditMode", null);
        // UIManager hides these two objects once the purchase flag in PlayerPrefs is 1.
        uiManager.removeAdsObj = Button(gameUI, "RemoveAds", "RemoveAds").gameObject;
        uiManager.restoreObj = Button(gameUI, "Restore", "Restore").gameObject;
        // ExitEditMode sits directly under UI, so it is not a child of the gameUIObj handed to
        // GameManager.
        Button(ui, "ExitEditMode", "ExitEditMode");
        GameObject splash = Make("OpenScreen", ui.transform);
        OpenScreen openScreen = splash.AddComponent<OpenScreen>();
        openScreen.image = Make("Image", splash.transform).AddComponent<RawImage>();
        openScreen.title = Make("Title", splash.transform).AddComponent<Text>();
        openScreen.title.text = "Constellations";
        openScreen.content = Make("Content", splash.transform).AddComponent<Text>();
        openScreen.content.text = "Turn the view until the triangle covers the stars.";

        // Labels starts empty, and Frame adds one field per constellation in creation order.
        GameObject labels = Make("Labels", null);
        // The SphereCollider lets the gaze ray's Physics.Raycast hit the Record button, and Show
        // prints its x scale.
        GameObject record = Art(null, "Record", 40, -40, 100);
        record.AddComponent<RecordFunction>();
        record.AddComponent<SphereCollider>();
        record.transform.localScale = new Vector3(3, 3, 3);

        GameObject title = Make("Title", null);
        GameObject guide = Make("StartGuide", title.transform);
        guide.AddComponent<StartGuideGame>();
        // Three guide stars sit on the far plane at z 1700, like every star that Star makes.
        Star(guide.transform, "Star1", -200, 150);
        Star(guide.transform, "Star2", 200, 150);
        Star(guide.transform, "Star3", 0, 400);
        GameObject start = Art(title.transform, "start", 0, -400, 1700);
        StartGame startGame = start.AddComponent<StartGame>();
        start.AddComponent<SphereCollider>();
        start.transform.localScale = new Vector3(60, 60, 60);
        // The start camera's world position is reset to the origin, where the other cameras sit,
        // after Make placed it locally under the scaled start object.
        GameObject startCam = Make("Camera", start.transform);
        startCam.transform.position = Vector3.zero;
        startGame.startGameCam = startCam.AddComponent<Camera>();
        Art(title.transform, "logo", 0, 400, 1700);
        // This object has no renderer, and Show reports it only as shown or hidden.
        Make("start_explode", title.transform, 0, -400, 1700);
        GameObject restart = Art(title.transform, "restart", 0, -300, 1700);
        restart.AddComponent<Restart>();
        restart.AddComponent<SphereCollider>();
        restart.transform.localScale = new Vector3(62, 32, 32);

        GameObject manager = Make("GameManager", null);
        manager.AddComponent<GameManager>().gameUIObj = gameUI;
        // Every child of the GameManager transform is a constellation frame, which Frame counts.
        Transform frames = manager.transform;

        AquariusGame aquarius = Frame<AquariusGame>("Aquarius", frames, labels);
        // Aquarius's moving figure gets no animation states, so it receives an Animator instead of
        // an Animation.
        aquarius.aquariusMoveObj = Figure(aquarius.transform, "aquarius_move", "polySurface71");
        aquarius.aquariusMoveObj.AddComponent<Animator>();
        aquarius.aquariusStaticObj = Art(aquarius.transform, "aquarius_static");

        AriesGame aries = Frame<AriesGame>("Aries", frames, labels);
        Figure(aries.transform, "Aries_ami1", "body", "idle");
        Figure(aries.transform, "Aries_ami2", "body", "idle");
        Figure(aries.transform, "constellation_taurus_001", "picture");

        CancerGame cancer = Frame<CancerGame>("Cancer", frames, labels);
        Figure(cancer.transform, "Cancer", "body", "walk");
        Figure(cancer.transform, "constellation_cancer_001", "picture");

        FishGame fish = Frame<FishGame>("Fish", frames, labels);
        // The whale's Animation holds two states, jump_ready and jump.
        Figure(fish.transform, "whale_star", "polySurface1", "jump_ready", "jump");
        Make("sea_spot", fish.transform);
        Art(fish.transform, "constellation_jingyu_001");

        LibraGame libra = Frame<LibraGame>("Libra", frames, labels);
        libra.libraMoveObj = Figure(libra.transform, "libra_move", "polySurface200");
        libra.libraStaticObj = Art(libra.transform, "libra_static");

        LionGame lion = Frame<LionGame>("Lion", frames, labels);
        Figure(lion.transform, "lion", "body", "walk");
        Figure(lion.transform, "constellation_lion_001", "picture");

        RenmaGame renma = Frame<RenmaGame>("Renma", frames, labels);
        // The arrow's MoveForward component starts disabled.
        Art(renma.transform, "renma_arrow").AddComponent<MoveForward>().enabled = false;
        Figure(renma.transform, "renma", "polySurface228", "arrow");
        Art(renma.transform, "constellation_renma_001");

        ShuangziGame shuangzi = Frame<ShuangziGame>("Shuangzi", frames, labels);
        shuangzi.moveObj = Figure(shuangzi.transform, "shuangzi_move", "polySurface71");
        // polySurface76 is a child of the moving figure, so it moves with it.
        Art(shuangzi.moveObj.transform, "polySurface76");
        shuangzi.staticObj = Art(shuangzi.transform, "shuangzi_static");

        TaurusGame taurus = Frame<TaurusGame>("Taurus", frames, labels);
        Figure(taurus.transform, "Taurus", "body", "run");
        Figure(taurus.transform, "constellation_taurus_001", "picture");

        TianxieGame tianxie = Frame<TianxieGame>("Tianxie", frames, labels);
        Figure(tianxie.transform, "xiezi", "polySurface3", "idle", "walk");
        Art(tianxie.transform, "constellation_xiezi_001");

        VirginGame virgin = Frame<VirginGame>("Virgin", frames, labels);
        virgin.moveObj = Figure(virgin.transform, "virgin_move", "polySurface81");
        virgin.staticObj = Art(virgin.transform, "virgin_static");

        // The deer is the last constellation: its effect shows the restart button.
        DeerGame deer = Frame<DeerGame>("Deer", frames, labels);
        // The static deer fades in only after AppearInTime.Init is called.
        Art(deer.transform, "lu_static").AddComponent<AppearInTime>();
        GameObject luMove = Make("lu_move", deer.transform);
        luMove.AddComponent<SM_rotateThis>().enabled = false;
        // A null body puts the renderer on lu_star itself.
        Figure(luMove.transform, "lu_star", null, "idle", "run");
        Make("star_explode", deer.transform);
    }

    static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject gameObject = new GameObject(name);
        // The parent is set before the position, so the coordinates are local to the parent.
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    // An object with a blank renderer.
    static GameObject Art(Transform parent, string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject gameObject = Make(name, parent, x, y, z);
        gameObject.AddComponent<MeshRenderer>();
        return gameObject;
    }

    // A figure whose renderer is on its child body (or on itself), with these animation states.
    static GameObject Figure(Transform parent, string name, string body, params string[] states)
    {
        // With a body name, the renderer goes on a child of that name and the figure stays bare;
        // with null, the figure is its own art.
        GameObject figure = body == null ? Art(parent, name) : Make(name, parent);
        if (body != null)
        {
            Art(figure.transform, body);
        }
        if (states.Length > 0)
        {
            // Each state name gets an empty AnimationClip added under that name.
            Animation animation = figure.AddComponent<Animation>();
            foreach (string state in states)
            {
                animation.AddClip(new AnimationClip(), state);
            }
        }
        return figure;
    }

    static GameObject Star(Transform parent, string name, float x, float y)
    {
        GameObject star = Make(name, parent, x, y, 1700);
        // The renderer and BallFunction sit on a child Sphere, which registers with the frame
        // above it when it starts.
        Art(star.transform, "Sphere").AddComponent<BallFunction>();
        return star;
    }

    // Each constellation lies in its own part of the sky: its frame is turned 30 degrees per place.
    static T Frame<T>(string name, Transform parent, GameObject labels) where T : BaseGameFrame
    {
        GameObject frame = Make(name, parent);
        // The count already includes this new frame, hence the minus one: Aquarius turns 0°, Aries
        // 30° and Deer, the twelfth, 330°.
        frame.transform.localEulerAngles = new Vector3(0, 30 * (parent.Cast<Transform>().Count() - 1), 0);
        T game = frame.AddComponent<T>();
        frame.AddComponent<RandomCreate>();
        GameObject proto = Star(frame.transform, "Proto", 0, 0);
        // Slot 0, the next-star slot, is filled with null before the prototype is deactivated, so
        // Show's count of active stars skips it.
        proto.transform.Find("Sphere").GetComponent<BallFunction>().connectObjList.Add(null);
        proto.SetActive(false);
        // Each ViewCam inherits its frame's yaw.
        Make("ViewCam", frame.transform).AddComponent<Camera>();

        // Fields are named like AquariusLabel, so Player's "label 1" edits Aquarius and "label 12"
        // edits Deer.
        GameObject field = Make(name + "Label", labels.transform);
        game.label = field.AddComponent<InputField>();
        game.label.textComponent = Make("Text", field.transform).AddComponent<Text>();
        GameObject placeholder = Make("Placeholder", field.transform);
        game.label.placeholder = placeholder.AddComponent<Text>();
        placeholder.AddComponent<StaticString>().StringID = "PlaceHolder";
        return game;
    }

    static Text Button(GameObject parent, string name, string stringId)
    {
        GameObject button = Make(name, parent.transform);
        Text text = button.AddComponent<Text>();
        if (stringId != null)
        {
            button.AddComponent<StaticString>().StringID = stringId;
        }
        return text;
    }

    static AudioClip Clip(string name)
    {
        // One second of mono audio at 44100 Hz: 44100 samples on one channel, not streamed.
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }
}
