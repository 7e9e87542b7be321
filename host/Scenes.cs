// The scenes of the build list, built in code with the objects, tags, names and field wiring that
// the scene files would hold. Art is a blank placeholder: named Sprite and Texture objects.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Filled once. The position in the array is the scene index: 0 is mainMenu, 1 to 21 are
    /// Level_0 to Level_20, and 22 is FreeDriving.
    /// </summary>
    public static readonly string[] buildList = BuildList();

    static string[] BuildList()
    {
        var names = new string[23];
        names[0] = "mainMenu";
        // i is offset by one: i = 0 fills names[1] with Level_0, and i = 20 fills names[21] with
        // Level_20.
        for (int i = 0; i <= 20; i++) names[i + 1] = "Level_" + i;
        names[22] = "FreeDriving";
        return names;
    }

    /// <summary>
    /// Every name other than mainMenu and FreeDriving, Level_0 to Level_20 alike, gets the same
    /// level layout.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "mainMenu") MainMenu();
        else if (scene == "FreeDriving") FreeDriving();
        else Level();
    }

    /// <summary>
    /// The GameObject constructor adds the object to Engine.objects. During a build, neither
    /// AddComponent nor SetActive wakes anything, so Awake waits until the whole scene stands.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        if (!active) go.SetActive(false);
        return go;
    }

    static Text Label(string name, string text, GameObject parent)
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Each call makes a new object, so two sprites named stars0 are distinct objects that are
    /// alike only in name.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };
    static Texture Icon(string name) => new Texture { name = name };

    static void MainMenu()
    {
        Obj("ReadXML").AddComponent<ReadXML>().ReadMode = ReadXML.ReadModeType.UIText;
        Obj("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();
        var canvas = Obj("Canvas");
        Label("Title", "Select Level", canvas);
        // Buttons Level1 to Level20 carry Level 1 to 20, so Level_0 has no button.
        for (int i = 1; i <= 20; i++)
        {
            var button = Obj("Level" + i, canvas);
            button.AddComponent<Button>();
            button.AddComponent<Image>().sprite = Art("level");
            Obj("Stars", button).AddComponent<Image>();
            var level = button.AddComponent<LevelButton>();
            level.Level = i;
            level.LockLevel = Art("lock");
            level.NoStars = Art("stars0");
            level.OneStars = Art("stars1");
            level.TwoStars = Art("stars2");
            level.ThreeStars = Art("stars3");
        }
    }

    static void Level()
    {
        // The start point is at (50, 0, 50), the centre of the 100 by 100 ground that Ground lays
        // out from the origin.
        Obj("StartPoint").transform.position = new Vector3(50, 0, 50);
        for (int i = 1; i <= 3; i++) Obj("CheckPoint" + i, tag: "CheckPoint");
        Obj("Finish").AddComponent<CarParkingControl>();
        Obj("WarningSensor");

        var ui = Obj("LevelUI");
        Label("gameTime", "Time", ui);
        Label("parkImage_Text", "Park", ui);
        // It starts inactive, so its children are hidden from GameObject.Find and its behaviours
        // get no Awake until it is set active.
        var completed = Obj("LevelCompleted", active: false);
        Label("levelText", "", completed);
        var stars = Obj("LevelStars", completed);
        Obj("Stars", stars).AddComponent<Image>();
        var game = Obj("InitGame").AddComponent<InitGame>();
        game.PlayCars = new[] { Car("Car"), Car("Car2") };
        game.Level_UIs = new[] { ui };
        game.LevelCompleted = completed;
        game.LevelFailed = Obj("LevelFailed", active: false);
        game.LevelBack = Obj("LevelBack", active: false);
        game.LevelStars = stars;
        game.NoStars = Art("stars0");
        game.OneStars = Art("stars1");
        game.TwoStars = Art("stars2");
        game.ThreeStars = Art("stars3");

        var camera = Obj("Main Camera");
        camera.AddComponent<CamSmoothFollow>();
        camera.AddComponent<CamSmoothFollow_2>();
        camera.AddComponent<CamSmoothFollow_3>();
        camera.AddComponent<CamFixTo>();
        Obj("UIControl").AddComponent<UIControl>();
        Obj("Far").AddComponent<Far>().textureFar = Icon("far");
        // Both lights share the CarLights tag, so FindGameObjectsWithTag returns both of them.
        for (int i = 1; i <= 2; i++) Obj("CarLight" + i, tag: "CarLights").AddComponent<Light>();
        Obj("Ses").AddComponent<Ses>().textureOpen = Icon("sound");
        Obj("RestartButton").AddComponent<RestartButton>().bg_texture = Icon("restart");
        Ground();
        var model = Obj("Model");
        model.AddComponent<RebuildMeshOnWake>();
        var part = Obj("Part1", model);
        part.AddComponent<pb_Object>();
        // Part2 hangs under Part1, which hangs under Model, giving two levels below the object
        // that carries RebuildMeshOnWake.
        Obj("Part2", part).AddComponent<pb_Object>();
    }

    static GameObject Car(string name)
    {
        var car = Obj(name, tag: "Car");
        car.AddComponent<AudioSource>();
        car.AddComponent<CrashControl>();
        car.AddComponent<CarControl>();
        // The car is removed right after its components were added during the build, so none of
        // them was woken and none is found or updated. A copy made by Instantiate enters the scene
        // through its own GameObject constructor.
        Engine.objects.Remove(car); // a prefab: an asset, not a scene object
        return car;
    }

    static void FreeDriving()
    {
        var gui = Obj("GameGUI");
        var stick = Obj("Joystick", gui).AddComponent<CNJoystick>();
        var speed = Obj("SpeedSlider", gui).AddComponent<Slider>();
        // 0.5 is the middle of the Slider's 0..1 range.
        speed.value = 0.5f;
        speed.gameObject.AddComponent<scroolBarControl>().motorSlider = speed;
        var height = Obj("HeightSlider", gui).AddComponent<Slider>();
        height.value = 0.5f;

        var helicopter = Obj("Helicopter", tag: "Car");
        // The helicopter starts twenty units above the centre of the ground.
        helicopter.transform.position = new Vector3(50, 20, 50);
        var control = helicopter.AddComponent<helicopterMobileControl>();
        control._sliderSpeed = speed;
        control._sliderV2 = height;
        control.MovementJoystick = stick;
        helicopter.AddComponent<PlayerControls>();
        var rotors = helicopter.AddComponent<rotorControl>();
        rotors.onPervaneS = new[] { Obj("Rotor", helicopter) };
        rotors.arkaPervane = Obj("TailRotor", helicopter);

        var camera = Obj("Main Camera");
        camera.AddComponent<CamSmoothFollow>();
        // Only CamSmoothFollow runs at first. The disabled views still get Awake, but they get no
        // Start or Update until they are enabled.
        camera.AddComponent<CamSmoothFollow_2>().enabled = false;
        camera.AddComponent<CamSmoothFollow_3>().enabled = false;
        camera.AddComponent<Ayna>().textureAyna = Icon("mirror");
        var pause = Obj("Pause").AddComponent<Pause>();
        pause.bg_texture = Icon("pause");
        pause.GUI_object = gui;
        // The pause panel starts hidden, and its behaviours are woken only once something sets it
        // active.
        pause.UI_pause = Obj("PauseUI", active: false);
        Obj("Ses").AddComponent<Ses>().textureOpen = Icon("sound");
        var police = Obj("PoliceCar");
        police.AddComponent<AudioSource>();
        police.AddComponent<policeRadio>();
        Ground();
    }

    static void Ground()
    {
        var ground = Obj("Ground");
        // A flat 100 by 100 patch, whose height, y, is 0.
        ground.AddComponent<Terrain>().terrainData = new TerrainData { name = "ground", size = new Vector3(100, 0, 100) };
        ground.AddComponent<InfiniteTerrain>();
    }
}
