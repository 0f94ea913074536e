/*
 * Drives the game from standard input. Main hands Build to Application.Boot, prints the command
 * list, then passes each line to Run until input ends or Application.hasQuit is set. Run turns a
 * line into one of five actions: a tap on a named active object (OnPress down, OnPress up, then
 * OnClick), a key press, a joystick move, a number of frames to wait, or a printout of an object's
 * fields through reflection. Build creates, for each build index, the objects, names and tags that
 * the game's scripts look up, and sets the fields an inspector would; the helpers below it keep
 * that wiring uniform.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It builds each scene that the scripts expect, runs frames, and
/// delivers the commands read on standard input as touches, keys and stick moves.
/// </summary>
public static class Program
{
    /// <summary>
    /// Printed once at start and again whenever a line matches no command.
    /// </summary>
    private const string Usage = "commands: press NAME | key CODE | joy X Y | wait SECONDS | show NAME";

    public static void Main()
    {
        Application.Boot(Build);
        Console.WriteLine(Usage);
        string line;
        // hasQuit is tested before reading, so once a command makes the application quit, no
        // further line is consumed.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null) { Run(line); }
    }

    /// <summary>Carries out one command line.</summary>
    public static void Run(string line)
    {
        // The command, then an object's name, which may hold spaces, or numbers.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // A blank or all-space line trims to nothing and splits to an empty array, so it is
        // ignored without printing the usage.
        if (words.Length == 0) { return; }
        // Splitting into at most two parts keeps a name with spaces whole: "press Main Camera"
        // looks up "Main Camera". Find returns only objects active in the hierarchy, so objects
        // under a deactivated panel give null here.
        GameObject target = words.Length == 2 ? GameObject.Find(words[1]) : null;
        // With a single word there is no rest to split, so numbers is the command itself; "wait"
        // alone gives ["wait"], which fails to parse and falls through to the usage line.
        string[] numbers = words.Length == 2 ? words[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : words;
        float x, y;
        KeyCode key;
        // If the name matched no active object, press falls through to the "No active object"
        // message further down.
        if (words.Length == 2 && words[0] == "press" && target != null)
        {
            // As in NGUI, a touch does not reach an object whose collider is off.
            Collider collider = target.GetComponent<Collider>();
            // The collider is looked up now, but its enabled flag is read inside the action, so it
            // reflects its state when the action runs. An object with no collider is always
            // reachable.
            Application.RunFrame(() =>
            {
                if (collider != null && !collider.enabled) { return; }
                // The order imitates a tap: down, up, then click. DontRequireReceiver keeps
                // objects without these handlers from logging an error. EasyButton answers
                // OnPress(true) by raising On_ButtonDown with its object's name.
                target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            });
        }
        else if (words.Length == 2 && words[0] == "show" && target != null) { Show(target); }
        else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], true, out key))
        {
            Input.PressKey(key);
            // One frame is run right after the press, so the key is handled before the next
            // command is read.
            Application.RunFrame();
        }
        else if (words[0] == "joy" && numbers.Length == 2 && Number(numbers[0], out x) && Number(numbers[1], out y))
        {
            // Each HUD built in BuildBattle holds an object named Joystick; Find returns the first
            // in creation order that is active in the hierarchy, so the answer depends on which
            // HUD LevelManager left active.
            GameObject stick = GameObject.Find("Joystick");
            // Outside the fight scene, or while both HUDs are hidden, no Joystick is found.
            if (stick == null) { Console.WriteLine("No stick on screen."); return; }
            // Move raises On_JoystickMove with the axis and then On_JoystickMoveEnd, both inside
            // this one frame; x and y are passed on without any range check.
            Application.RunFrame(() => stick.GetComponent<EasyJoystick>().Move(new Vector2(x, y)));
        }
        else if (words[0] == "wait" && numbers.Length == 1 && Number(numbers[0], out x))
        {
            // Seconds are converted at 60 frames each: "wait 1.5" gives 90 frames, while "wait
            // 0.005" rounds 0.3 to 0 and runs none. A negative time also runs none, and the loop
            // stops early if a frame makes the application quit.
            for (int frames = (int)Math.Round(x * 60); frames > 0 && !Application.hasQuit; frames--) { Application.RunFrame(); }
        }
        else if (words.Length == 2 && (words[0] == "press" || words[0] == "show"))
        {
            // Reached only when press or show named an object that Find could not see: it is
            // missing or inactive.
            Console.WriteLine("No active object named " + words[1] + ".");
        }
        else { Console.WriteLine(Usage); }
    }

    private static bool Number(string text, out float value)
    {
        // The invariant culture makes "0.5" parse the same under any system locale.
        // NumberStyles.Float allows a sign, an exponent and surrounding spaces, but no thousands
        // separators.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>Prints the object's place and the fields that each of its components' own classes declare.</summary>
    private static void Show(GameObject go)
    {
        // Position and rotation print through the Vector3 ToString, with two decimals; a Player
        // built with Euler(0, 90, 0) shows rotation (0.00, 90.00, 0.00).
        Console.WriteLine(go.name + ": position " + go.transform.position + ", rotation " + go.transform.rotation.eulerAngles);
        // Transform is skipped because its place is already on the first line.
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            Behaviour b = c as Behaviour;
            // Only Behaviours are marked disabled. Collider is a plain Component, so its own
            // enabled field shows up in the field list instead.
            Console.WriteLine("  " + c.GetType().Name + (b != null && !b.enabled ? " (disabled)" : ""));
            // DeclaredOnly leaves out inherited fields. A UISprite lists spriteName and fillAmount
            // but not UIWidget's color, and AiMecanimScript lists nothing, because its life and
            // stamina are declared on playerStatus.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public
                                                          | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Console.WriteLine("    " + f.Name + " = " + Text(f.GetValue(c)));
            }
        }
    }

    /// <summary>
    /// Formats one field value on a single line, calling itself for the items of collections.
    /// </summary>
    private static string Text(object value)
    {
        if (value == null) { return "null"; }
        // Engine objects print as their name only, so a reference to another object does not
        // expand its contents; a component prints as its GameObject's name.
        if (value is UnityEngine.Object) { return ((UnityEngine.Object)value).name; }
        // Strings are quoted and their newlines escaped, so a multi-line label still fits on its
        // field's line.
        if (value is string) { return "\"" + ((string)value).Replace("\n", "\\n") + "\""; }
        // This must follow the string test, because a string is also IEnumerable and would
        // otherwise print as a list of chars; _stagesNames prints as ["Docks", "Rooftop", ...].
        if (value is IEnumerable) { return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Text)) + "]"; }
        // The invariant culture keeps floats printing with a dot; vectors and colours use their
        // own ToString.
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    #region The scenes, by build index, with the fields that the inspector sets.
    public static void Build(int scene)
    {
        // Every scene gets a camera tagged MainCamera, which is what Camera.main searches for.
        GameObject camera = Make("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        // Index 4 and any index not listed get only the camera.
        switch (scene)
        {
            case 0:
                // GameManager exists only in scene 0; its Awake calls DontDestroyOnLoad, and later
                // scenes reach it through getPtr.
                GameObject manager = Make("GameManager");
                manager.AddComponent<GameManager>();
                manager.AddComponent<AudioSource>();
                GameObject logo = Make("Logo");
                logo.AddComponent<UISprite>();
                logo.AddComponent<BlinkSprite>();
                logoMitato loader = logo.AddComponent<logoMitato>();
                // 1 is MainMenu's build index.
                loader.sceneToLoad = 1;
                loader._timeStamp = 2;
                // The logo scene's back key gets None, unlike the menu scenes, whose back key Menu
                // points at MainMenu.
                BackKey(GameManager.Escenas.None);
                break;
            case 1:
                // Menu puts the MenuManager on the camera for this scene and adds the LoadingLabel
                // and back key.
                Menu(camera, GameManager.Escenas.MainMenu);
                // Only eIrAEscena buttons are given a target scene; the others keep the default
                // None.
                Boton("QuickGame", BotonMenu.Botones.eIrAEscena, GameManager.Escenas.QuickGame);
                Boton("Championship", BotonMenu.Botones.eIrAEscena, GameManager.Escenas.Championship);
                Boton("Options", BotonMenu.Botones.eIrAEscena, GameManager.Escenas.Options);
                Boton("Leaderboard", BotonMenu.Botones.Leaderboard);
                Boton("Achievements", BotonMenu.Botones.Achievements);
                Boton("MoreGames", BotonMenu.Botones.MoreGames);
                Boton("Pro", BotonMenu.Botones.Pro);
                Make("Ad").AddComponent<ShowIntersticial>();
                Make("Robot").AddComponent<AutoRotate>();
                break;
            case 2:
                Menu(camera, GameManager.Escenas.Options);
                Make("ControlBasic").AddComponent<BotonOpciones>()._yoSoy = BotonOpciones.BotonesOpciones.eControlModeBasic;
                Make("ControlPro").AddComponent<BotonOpciones>()._yoSoy = BotonOpciones.BotonesOpciones.eControlModePro;
                Boton("Left", BotonMenu.Botones.eLeft);
                Boton("Right", BotonMenu.Botones.eRight);
                Boton("ResetData", BotonMenu.Botones.eResetSaveData);
                Boton("Back", BotonMenu.Botones.eBack);
                break;
            case 3:
                Menu(camera, GameManager.Escenas.QuickGame);
                BuildSelection();
                Boton("Continue", BotonMenu.Botones.eContinue);
                Boton("Back", BotonMenu.Botones.eBack);
                break;
            case 5:
                BuildBattle(camera);
                break;
        }
    }

    private static void BuildSelection()
    {
        GameObject characters = Make("CharacterSelect");
        CharacterSelect select = characters.AddComponent<CharacterSelect>();
        select.mechas = Make("Mechas", characters);
        for (int i = 0; i < 15; i++)
        {
            // The "00" format gives Mecha01 for i = 0 through Mecha15 for i = 14.
            GameObject mecha = Make("Mecha" + (i + 1).ToString("00"), select.mechas);
            // A 5 by 3 grid, 0.2 apart, rows going down: i = 7 gives column 7 % 5 = 2 (x 0.4) and
            // row 7 / 5 = 1 (y -0.2).
            mecha.transform.position = new Vector3(i % 5 * 0.2f, -(i / 5) * 0.2f, 0);
            mecha.AddComponent<UISprite>();
            mecha.AddComponent<CharacterUnit>();
        }
        // The markers are stored as GameObjects, while the faces are stored as their UISprite.
        select.spriteP1 = Sprite("MarkerP1", characters).gameObject;
        select.spriteP2 = Sprite("MarkerP2", characters).gameObject;
        select.spriteP1P2 = Sprite("MarkerP1P2", characters).gameObject;
        select.spriteFaceP1 = Sprite("FaceP1", characters);
        select.spriteFaceP2 = Sprite("FaceP2", characters);
        select.nameP1 = Make("NameP1", characters).AddComponent<UILabel>();
        select.nameP2 = Make("NameP2", characters).AddComponent<UILabel>();

        GameObject stages = Make("StageSelect");
        StageSelect stageSelect = stages.AddComponent<StageSelect>();
        stageSelect.stages = Make("Stages", stages);
        for (int i = 0; i < 5; i++)
        {
            GameObject stage = Make("Stage" + (i + 1).ToString("00"), stageSelect.stages);
            stage.AddComponent<UISprite>();
            stage.AddComponent<UIButton>();
            // With a collider present, a script can block taps on a stage by disabling it, because
            // Run checks that flag.
            stage.AddComponent<Collider>();
            stage.AddComponent<StageUnit>();
        }
        stageSelect.spriteStage = Sprite("StageSprite", stages);
        stageSelect.stageName = Make("StageName", stages).AddComponent<UILabel>();
        stageSelect.stageNumber = Make("StageNumber", stages).AddComponent<UILabel>();
        stageSelect.stagePanel = Make("StagePanel", stages);
        // The panel is hidden from the start, so Find cannot see it until something activates it.
        stageSelect.stagePanel.SetActive(false);
    }

    private static void BuildBattle(GameObject camera)
    {
        GameCamera follow = camera.AddComponent<GameCamera>();
        follow._camPosition = new Vector3(0, 2, -4);
        follow.endFightPosition = new Vector3(0, 1, -2);
        // For Battle, Menu only adds the MenuManager: no LoadingLabel and no MainMenu back key.
        // The battle's own back key is made at the end of this method.
        Menu(camera, GameManager.Escenas.Battle);
        // LevelManager's Awake reads GameManager.getPtr(), so this scene needs the GameManager
        // kept from scene 0.
        Make("LevelManager", null, "LevelManager").AddComponent<LevelManager>();

        // LevelManager.Start finds the player by this tag and then looks up HUDStandard and HUDPro
        // among its direct children, which is why Hud parents them here.
        GameObject player = Make("Player", null, "Player");
        player.transform.position = new Vector3(1, 0, 2);
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        player.AddComponent<playerStatus>();
        player.AddComponent<KeyComboMngr>();
        // Both HUDs are built; LevelManager.Start then leaves only the one that matches the
        // control mode active. The button names are what EasyButton reports through On_ButtonDown.
        Hud(player, "HUDStandard", "ButtonGuard", "ButtonHook", "ButtonUpperCut", "ButtonJab");
        Hud(player, "HUDPro", "ButtonGuard", "ButtonHookI", "ButtonHookD", "ButtonUpperCutI", "ButtonUpperCutD",
            "ButtonJabI", "ButtonJabD");

        Element("LifePlayer", ElementoHUD.HUDElements.eLifePlayer).gameObject.AddComponent<UISprite>();
        Element("StaminaPlayer", ElementoHUD.HUDElements.eStaminaPlayer).gameObject.AddComponent<UISprite>();
        Element("LifeEnemy", ElementoHUD.HUDElements.eLifeEnemy).gameObject.AddComponent<UISprite>();
        Element("StaminaEnemy", ElementoHUD.HUDElements.eStaminaEnemy).gameObject.AddComponent<UISprite>();
        Element("Time", ElementoHUD.HUDElements.eTime).gameObject.AddComponent<UILabel>();
        // The pause element keeps the panel it opens.
        ElementoHUD pause = Element("Pause", ElementoHUD.HUDElements.ePause);

        pause.panelPause = Make("PanelPause");
        PopUp("Continue", BotonPopUp.BotonesMenuPause.eContinue, pause.panelPause);
        PopUp("Retry", BotonPopUp.BotonesMenuPause.eRetry, pause.panelPause);
        PopUp("Exit", BotonPopUp.BotonesMenuPause.eExit, pause.panelPause);
        GameObject combos = Make("CombosPanel");
        // Only the Combos popup is given the combos panel; the Close button inside that panel is
        // its way back.
        PopUp("Combos", BotonPopUp.BotonesMenuPause.Combos, pause.panelPause).CombosPanel = combos;
        PopUp("Close", BotonPopUp.BotonesMenuPause.Close, combos);
        // Both panels are deactivated only after their buttons exist, so those buttons stay hidden
        // from Find until a panel is shown.
        pause.panelPause.SetActive(false);
        combos.SetActive(false);

        Boton("NextBattle", BotonMenu.Botones.eNextBattle).gameObject.AddComponent<UILabel>();
        // The battle's back key targets Battle and carries the pause element, not a MainMenu load.
        BackKey(GameManager.Escenas.Battle).auxGameObject = pause;
    }

    /// <summary>
    /// Giving a parent links the child into the parent's children list, which is what
    /// Transform.Find and Hud's lookups depend on.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null) { go.transform.parent = parent.transform; }
        return go;
    }

    private static UISprite Sprite(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<UISprite>();
    }

    /// <summary>The camera's IManager, the loading label and the back key of a menu scene.</summary>
    private static void Menu(GameObject camera, GameManager.Escenas scene)
    {
        // _escena decides what the left, right and back buttons do in MenuManager.
        camera.AddComponent<MenuManager>()._escena = scene;
        if (scene == GameManager.Escenas.Battle) { return; }
        // The label starts disabled; MenuManager.ShowLoadingMsg finds it by this exact name and
        // enables it.
        Make("LoadingLabel").AddComponent<UILabel>().enabled = false;
        BackKey(GameManager.Escenas.MainMenu);
    }

    private static AndroidBackButton BackKey(GameManager.Escenas scene)
    {
        AndroidBackButton back = Make("BackKey").AddComponent<AndroidBackButton>();
        back._indiceDeEscenaAIr = scene;
        return back;
    }

    /// <summary>
    /// scene defaults to None for buttons that do not load a scene.
    /// </summary>
    private static BotonMenu Boton(string name, BotonMenu.Botones boton,
                                   GameManager.Escenas scene = GameManager.Escenas.None)
    {
        BotonMenu b = Make(name).AddComponent<BotonMenu>();
        b._boton = boton;
        b._indiceDeEscenaAIr = scene;
        return b;
    }

    private static BotonPopUp PopUp(string name, BotonPopUp.BotonesMenuPause boton, GameObject parent)
    {
        BotonPopUp b = Make(name, parent).AddComponent<BotonPopUp>();
        b._boton = boton;
        return b;
    }

    private static ElementoHUD Element(string name, ElementoHUD.HUDElements element)
    {
        ElementoHUD e = Make(name).AddComponent<ElementoHUD>();
        e._me = element;
        return e;
    }

    private static void Hud(GameObject player, string name, params string[] buttons)
    {
        GameObject hud = Make(name, player);
        // Run's joy command finds the stick by this exact name.
        Make("Joystick", hud).AddComponent<EasyJoystick>();
        foreach (string button in buttons) { Make(button, hud).AddComponent<EasyButton>(); }
    }
    #endregion
}
