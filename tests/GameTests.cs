using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game from clean saved data and drives it with the start's own commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects all console output, including Debug.Log and the engine's "Loading scene", quit and
    /// open-URL lines, so tests can search it for what the game printed.
    /// </summary>
    private readonly StringWriter printed = new StringWriter();

    /// <summary>
    /// The order matters: the file is deleted before Boot, whose PlayerPrefs.Forget makes the next
    /// read reload from disk, so no saved value carries over; output is redirected before Boot so
    /// its "Loading scene 0." line is captured.
    /// </summary>
    public GameTests()
    {
        File.Delete("PlayerPrefs.txt");
        Console.SetOut(printed);
        Application.Boot(Program.Build);
    }

    private static void Run(params string[] lines) { foreach (string line in lines) { Program.Run(line); } }

    private static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

    private static GameManager Manager { get { return GameManager.getPtr(); } }

    /// <summary>
    /// Values set here survive the reboot only because they are saved first: Boot forgets unsaved
    /// preferences and reloads the file. With no pairs nothing is written, so the file keeps what
    /// earlier presses saved. The 2.1-second wait passes the logo into the main menu (scene 1).
    /// </summary>
    private static void Restart(params (string key, int value)[] saved)
    {
        foreach (var pref in saved) { PlayerPrefs.SetInt(pref.key, pref.value); }
        if (saved.Length > 0) { PlayerPrefs.Save(); }
        Application.Boot(Program.Build);
        Run("wait 2.1");
    }

    /// <summary>
    /// Ends in scene 5, the fight, with the default quick-game mode and the opponent picked there.
    /// </summary>
    private static void ToFight() { Run("wait 2.1", "press QuickGame", "press Continue", "wait 0.1"); }

    [Fact]
    public void LogoBlinksThenLoadsTheMainMenuOnce()
    {
        // One second into the logo its alpha is mid-blink; StopBlink then sets it back to 1.
        Run("wait 1");
        Assert.InRange(Get<UISprite>("Logo").color.a, 0.1f, 0.9f);
        Get<BlinkSprite>("Logo").StopBlink();
        Assert.Equal(1, Get<UISprite>("Logo").color.a);
        Assert.Equal(0, Application.loadedLevel);
        // 3.1 seconds in total must print "Loading scene" exactly once (the boot line says
        // "Loading scene 0." and counts too, so the main menu load is not repeated).
        Run("wait 1.1", "wait 1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Single(Regex.Matches(printed.ToString(), "Loading scene"));
    }

    [Fact]
    public void MainMenuSetsTheModeShowsLoadingAndLoadsTheScene()
    {
        Run("wait 2.1");
        // Pressing by message shows the loading label before any frame runs; the short wait then
        // lets a frame end, where the asked load happens.
        GameObject.Find("Championship").SendMessage("OnPress", false);
        Assert.True(Get<UILabel>("LoadingLabel").enabled);
        Run("wait 0.02");
        Assert.Equal(3, Application.loadedLevel);
        Assert.False(Manager.getModeGame());
        Run("press Back", "press QuickGame");
        Assert.Equal(3, Application.loadedLevel);
        Assert.True(Manager.getModeGame());
        Run("press Back", "press Options");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void MainMenuOpensTheServicesAndTurnsTheRobot()
    {
        Run("wait 2.1", "press Leaderboard", "press Achievements", "press MoreGames", "press Pro", "press Ad");
        float before = Get<Transform>("Robot").rotation.eulerAngles.y;
        Run("wait 2");
        // Two seconds turn the robot about 30 degrees, checked with half a degree either way.
        Assert.InRange(Get<Transform>("Robot").rotation.eulerAngles.y - before, 29.5f, 30.5f);
        foreach (string shown in new[] { "leaderboards screen", "achievements screen", "developer?id=", "details?id=",
                                         "StartAppManager: an interstitial" })
        {
            Assert.Contains(shown, printed.ToString());
        }
    }

    [Fact]
    public void OptionsSetTheControlModeSaveItAndReset()
    {
        Run("wait 2.1", "press Options", "press ControlPro");
        Assert.False(Manager.getControlMode());
        Run("press ControlBasic");
        Assert.True(Manager.getControlMode());
        Run("press Left");
        // Rebooting with no new pairs shows the control mode that the option buttons had saved to
        // the file.
        Restart();
        Assert.False(Manager.getControlMode());
        Run("press Options", "press Right");
        Assert.True(Manager.getControlMode());
        Run("press Left", "press ResetData");
        Assert.True(Manager.getControlMode());
        // ResetData leaves the preference file empty while the mode still reads as basic.
        Assert.Empty(File.ReadAllText("PlayerPrefs.txt"));
        Run("press Back");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void BackKeyQuitsLeavesOrPausesByScene()
    {
        // Escape in the logo scene quits; in Options it returns to the menu, where a second Escape
        // quits; in the fight it pauses with timeScale 0.
        Run("key Escape");
        Assert.True(Application.hasQuit);
        Restart();
        Run("press Options", "key Escape");
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(Application.hasQuit);
        Run("key Escape");
        Assert.True(Application.hasQuit);
        Restart();
        ToFight();
        Run("key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("PanelPause"));
    }

    [Fact]
    public void BackKeySetForAnyOtherSceneLoadsIt()
    {
        Run("wait 2.1");
        // Setting the field directly shows the back key loads whatever scene it names.
        Get<AndroidBackButton>("BackKey")._indiceDeEscenaAIr = GameManager.Escenas.Options;
        Run("key Escape");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void SelectionPicksTheRobotsByModeAndATouchMakesOnePlayerOnes()
    {
        // With four enemies unlocked, Championship picks the last one, index 3, whose face is "04"
        // (index plus one, two digits); the player's name comes from saved skin 1.
        Restart(("unlocksEnemies", 4), ("unlocksSkins", 2), ("skin", 1));
        Run("press Championship", "wait 0.1");
        Assert.Equal(3, Manager._indexEnemySelected);
        Assert.Equal("04", Get<UISprite>("FaceP2").spriteName);
        Assert.Equal(Manager._mechasNames[1], Get<UILabel>("NameP1").text);
        Assert.NotNull(GameObject.Find("MarkerP1"));
        // Touching Mecha04 makes it player one, hides the P1 marker, moves the shared marker onto
        // it and saves skin=3.
        Run("press Mecha04");
        Assert.Equal("04", Get<UISprite>("FaceP1").spriteName);
        Assert.Equal(Manager._mechasNames[3], Get<UILabel>("NameP1").text);
        Assert.Null(GameObject.Find("MarkerP1"));
        Assert.Equal(GameObject.Find("Mecha04").transform.position.x, GameObject.Find("MarkerP1P2").transform.position.x);
        Assert.Contains("skin=3", File.ReadAllText("PlayerPrefs.txt"));

        // Quick game picks at random: over 40 tries, two unlocked skins give only 0 and 1, and
        // enemies must vary beyond five values yet stay below 15.
        HashSet<int> enemies = new HashSet<int>(), skins = new HashSet<int>();
        for (int i = 0; i < 40; i++)
        {
            Run("press Back", "press QuickGame", "wait 0.02");
            enemies.Add(Manager._indexEnemySelected);
            skins.Add(Manager._indexSkinSelected);
        }
        Assert.Equal(new[] { 0, 1 }, skins.OrderBy(s => s));
        Assert.True(enemies.Count > 5 && enemies.All(e => e < 15));
    }

    [Fact]
    public void StageSelectionPicksByModeAndATouchSelectsOne()
    {
        // Three unlocked rings make Championship select index 2, shown as "stage 3", with the
        // stage button disabled and no stage panel.
        Restart(("unlocksRings", 3));
        Run("press Championship", "press Stage01");
        Assert.Equal(2, Manager._indexScenarioSelected);
        Assert.Equal("stage 3", Get<UILabel>("StageNumber").text);
        Assert.False(Get<UIButton>("Stage01").isEnabled);
        Assert.Null(GameObject.Find("StagePanel"));

        Run("press Back", "press QuickGame", "press Stage02");
        Assert.Equal(1, Manager._indexScenarioSelected);
        Assert.Equal(Manager._stagesNames[1], Get<UILabel>("StageName").text);
        Assert.NotNull(GameObject.Find("StagePanel"));
        Assert.Equal(new[] { "Selection_Stage", "Selection_StageON", "Selection_Stage" },
                     new[] { "Stage01", "Stage02", "Stage03" }.Select(s => Get<UIButton>(s).normalSprite));

        // Forty quick games must hit each of the three stages at least once.
        HashSet<int> stages = new HashSet<int>();
        for (int i = 0; i < 40; i++)
        {
            Run("press Back", "press QuickGame", "wait 0.02");
            stages.Add(Manager._indexScenarioSelected);
        }
        Assert.Equal(new[] { 0, 1, 2 }, stages.OrderBy(s => s));
    }

    [Fact]
    public void ContinueLoadsTheFightWithTheOpponentAndTheHudOfTheControlMode()
    {
        Run("wait 2.1", "press Options", "press ControlPro", "press Back", "press QuickGame", "press Back");
        Assert.Equal(1, Application.loadedLevel);
        Run("press QuickGame", "press Continue", "wait 0.1");
        Assert.Equal(5, Application.loadedLevel);
        // The enemy's name is built from the picked index plus one in two digits, so index 3 gives
        // "EnemyMecha04".
        Assert.Equal("EnemyMecha" + (Manager._indexEnemySelected + 1).ToString("00"), GameObject.FindWithTag("Enemy").name);
        Assert.NotNull(GameObject.Find("HUDPro"));
        Assert.Null(GameObject.Find("HUDStandard"));
    }

    [Fact]
    public void HudShowsTheStatusAndTheClockAndPauses()
    {
        ToFight();
        // Life 25 and stamina 50 give fills of 0.25 and 0.5, while the untouched enemy life stays
        // full.
        GameObject.FindWithTag("Player").GetComponent<playerStatus>().life = 25;
        GameObject.FindWithTag("Enemy").GetComponent<AiMecanimScript>().stamina = 50;
        Run("wait 2.5");
        Assert.Equal("60", Get<UILabel>("Time").text);
        Assert.Equal(0.25f, Get<UISprite>("LifePlayer").fillAmount);
        Assert.Equal(0.5f, Get<UISprite>("StaminaEnemy").fillAmount);
        Assert.Equal(1, Get<UISprite>("LifeEnemy").fillAmount);
        // Fifty-three seconds after the clock reads 60 it reads 07. Pausing sets timeScale to 0,
        // which makes deltaTime 0, so Time.time and the clock stop.
        Run("wait 53");
        Assert.Equal("07", Get<UILabel>("Time").text);
        Run("press Pause", "wait 2");
        Assert.Equal("07", Get<UILabel>("Time").text);
        Assert.Null(GameObject.Find("HUDStandard"));
        Assert.NotNull(GameObject.Find("PanelPause"));
    }

    [Fact]
    public void PausePanelStopsTheMusicAndItsButtonsResumeRetryExitOrShowCombos()
    {
        ToFight();
        Run("press Pause");
        Assert.Contains("AdManager: an interstitial", printed.ToString());
        Run("press Continue");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.Find("HUDStandard"));
        Assert.Null(GameObject.Find("PanelPause"));
        Assert.True(Manager.audio.isPlaying);
        Run("press Pause");
        Assert.False(Manager.audio.isPlaying);
        Run("press Combos");
        Assert.NotNull(GameObject.Find("CombosPanel"));
        Run("press Close");
        Assert.Null(GameObject.Find("CombosPanel"));
        // Closing the combos panel keeps the game paused.
        Assert.Equal(0, Time.timeScale);
        Run("press Retry", "press Pause", "wait 0.02");
        // Continue and Retry each load scene 5 once, so the line appears twice.
        Assert.Equal(2, Regex.Matches(printed.ToString(), "Loading scene 5").Count);
        // Exit by message removes the enemy at once, and the scene load and restored timeScale
        // follow on the next frame.
        GameObject.Find("Exit").SendMessage("OnPress", false);
        Assert.Null(GameObject.FindWithTag("Enemy"));
        Run("wait 0.02");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void KeysStickAndButtonsFillTheComboBufferThatCheckMatchesAtItsStart()
    {
        ToFight();
        // The buffer becomes Jab, Right, Hook from key R, a sideways stick and the hook button.
        // Check rejects Right, which is not first, and after the full sequence matches, a lone Jab
        // no longer does.
        Run("key R", "joy 1 0", "press ButtonHook", "key F");
        KeyComboMngr combos = GameObject.FindWithTag("Player").GetComponent<KeyComboMngr>();
        Assert.False(combos.Check(new[] { "Right" }));
        Assert.True(combos.Check(new[] { "Jab", "Right", "Hook" }));
        Assert.False(combos.Check(new[] { "Jab" }));
    }

    [Fact]
    public void ComboBufferClearsAfterAPauseOrWhenFull()
    {
        ToFight();
        KeyComboMngr combos = GameObject.FindWithTag("Player").GetComponent<KeyComboMngr>();
        // Entries 0.45 s apart stay together; 0.55 s without input empties the buffer.
        Run("key R", "wait 0.45", "key D");
        Assert.Equal(new[] { "Jab", "Right", "" }, combos.keyPressed.Take(3));
        Run("wait 0.55");
        Assert.All(combos.keyPressed, k => Assert.Equal("", k));
        // Ten entries fill the buffer, so the eleventh starts it over: Up lands first. Nine more
        // then refill it, so a button or a stick push as the next entry also starts over.
        for (int i = 0; i < 10; i++) { Run("key A"); }
        Run("key W");
        Assert.Equal(new[] { "Up", "" }, combos.keyPressed.Take(2));
        for (int i = 1; i < 10; i++) { Run("key A"); }
        Run("press ButtonHook");
        Assert.Equal(new[] { "Hook", "" }, combos.keyPressed.Take(2));
        for (int i = 1; i < 10; i++) { Run("key A"); }
        Run("joy 0 -1");
        Assert.Equal(new[] { "Down", "" }, combos.keyPressed.Take(2));
    }

    [Fact]
    public void StickCountsOncePerPushPastTheThresholdAndProButtonsHaveTheirNames()
    {
        Run("wait 2.1", "press Options", "press ControlPro", "press Back");
        Run("press QuickGame", "press Continue", "wait 0.1");
        // A 0.7 sideways push adds nothing, the diagonal push adds only Down, and the Pro buttons
        // record their own names.
        Run("joy 0.7 0", "joy 0.9 -0.9", "press ButtonHookD", "press ButtonGuard");
        KeyComboMngr combos = GameObject.FindWithTag("Player").GetComponent<KeyComboMngr>();
        Assert.Equal(new[] { "Down", "HookD", "Guard", "" }, combos.keyPressed.Take(4));
    }

    [Fact]
    public void CameraWaitsThenFollowsThePlayerAndClosesInWhenTheClockEnds()
    {
        ToFight();
        Transform camera = Camera.main.transform, player = GameObject.FindWithTag("Player").transform;
        // The camera stays at height 0 until about three seconds in, then sits at (-3, 2, 2) and
        // follows the player's x, reaching 1 when the player stands at x 5.
        Assert.Equal(0, camera.position.y);
        Run("wait 3");
        Assert.Equal("(-3.00, 2.00, 2.00)", camera.position.ToString());
        player.position = new Vector3(5, 0, 2);
        Run("wait 0.1");
        Assert.Equal("(1.00, 2.00, 2.00)", camera.position.ToString());
        // When the clock reaches 00 the camera closes in: its offset height falls between 1 and 2,
        // and its x distance to the player equals minus the offset z.
        Run("wait 60");
        GameCamera follow = Camera.main.GetComponent<GameCamera>();
        Assert.True(follow.isEndFight);
        Assert.Equal("00", Get<UILabel>("Time").text);
        Assert.InRange(follow._camPosition.y, 1.01f, 1.99f);
        Assert.Equal(-follow._camPosition.z, 5 - camera.position.x, 3);
    }

    [Fact]
    public void NextBattleReadsRandomFightAndLoadsTheSelection()
    {
        ToFight();
        // The label's text holds a line break between the two words.
        Assert.Equal("random\nfight", Get<UILabel>("NextBattle").text);
        Run("press NextBattle");
        Assert.Equal(3, Application.loadedLevel);
    }
}
