// Builds in code what the editor's scene would hold, wired as the scene wires it. Art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class SceneBuilder
{
    /// <summary>The English 33-hole cross: holes 2 units apart, the centre hole at the origin.</summary>
    public static IEnumerable<Vector2> Cross() =>
        from y in Enumerable.Range(-3, 7) from x in Enumerable.Range(-3, 7)
        where Math.Abs(x) <= 1 || Math.Abs(y) <= 1
        select new Vector2(2 * x, -2 * y);

    /// <summary>Builds the scene, with holes at the given positions (the cross by default), and wakes it.</summary>
    public static GameCtrl Build(IEnumerable<Vector2> holes = null)
    {
        GameObject camera = Make("Main Camera", null);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The camera object is active, so CameraCtrl gets Awake and OnEnable here, before its edge
        // fields are set; its Start waits for the first frame, when they are.
        CameraCtrl cameraCtrl = camera.AddComponent<CameraCtrl>();
        // The edge objects sit 8 units above, below and left of the origin, just past the cross's
        // outer holes at 6.
        cameraCtrl.horniOkraj = Make("HorniOkraj", null, new Vector2(0, 8));
        cameraCtrl.dolniOkraj = Make("DolniOkraj", null, new Vector2(0, -8));
        cameraCtrl.levyOkraj = Make("LevyOkraj", null, new Vector2(-8, 0));

        // Global stays asleep until its fields are set, as a scene's objects wake with their saved values.
        GameObject global = Make("Global", null, default, false);
        // Components added to the inactive Global get no Awake until global.SetActive(true) at the
        // end.
        GameCtrl game = global.AddComponent<GameCtrl>();
        global.AddComponent<ScoreMng>().nazevSouboru = "score";
        AudioCtrl audio = global.AddComponent<AudioCtrl>();
        audio.moonGarden = new AudioClip { name = "Moon Garden" };
        audio.powerUp = new AudioClip { name = "Power Up" };
        audio.startTime = 2500;
        global.AddComponent<Settings>().nazevSouboru = "settings";
        global.AddComponent<AudioSource>();

        // Each panel is an inactive root, so its behaviours wake only when it is shown.
        game.gameScreen = Panel("GameScreen");
        // Diry itself is active, so it shows as soon as GameScreen does; Program.Print draws its
        // children as the board.
        game.diryPrefab = Make("Diry", game.gameScreen);
        foreach (Vector2 position in holes ?? Cross())
        {
            // Each hole gets the Dira tag, a Dira component and a collider; positions are local to
            // Diry, which sits at the origin.
            GameObject hole = Make("Dira", game.diryPrefab, position);
            hole.tag = "Dira";
            hole.AddComponent<Dira>();
            hole.AddComponent<CircleCollider2D>();
        }
        Make("Hra", game.gameScreen);

        game.gameUI = Panel("GameUI");
        game.scoreText = AddText(game.gameUI, "Score");
        game.scoreText.gameObject.AddComponent<Animator>();
        game.timeText = AddText(game.gameUI, "Time");
        game.mainMenu = Panel("MainMenu");
        game.pauseScreen = Panel("PauseScreen");
        game.baseScorePauseText = AddText(game.pauseScreen, "Score");
        game.gameTimePauseText = AddText(game.pauseScreen, "Time");
        game.endGame = Panel("EndGame");
        game.baseScoreEnd = AddText(game.endGame, "BaseScore");
        game.gameTimeEnd = AddText(game.endGame, "Time");
        game.timeBonusEnd = AddText(game.endGame, "TimeBonus");
        game.totalScoreEnd = AddText(game.endGame, "TotalScore");
        game.reklamaScreen = Panel("ReklamaScreen");
        game.creditsScreen = Panel("CreditsScreen");

        game.settingsScreen = Panel("SettingsScreen");
        SettingsScreenCtrl settingsCtrl = game.settingsScreen.AddComponent<SettingsScreenCtrl>();
        settingsCtrl.musicSlider = Make("MusicSlider", game.settingsScreen).AddComponent<Slider>();
        // The listener drops the value, so setting musicSlider.value from the "music" command
        // reaches MusicVolumeSeZmenilo through it alone.
        settingsCtrl.musicSlider.onValueChanged.AddListener(value => settingsCtrl.MusicVolumeSeZmenilo());
        settingsCtrl.fxSlider = Make("FxSlider", game.settingsScreen).AddComponent<Slider>();
        settingsCtrl.fxSlider.onValueChanged.AddListener(value => settingsCtrl.FxVolumeSeZmenilo());

        GameObject background = Make("Background", null);
        background.AddComponent<SpriteRenderer>();
        BackgroundCtrl pulse = background.AddComponent<BackgroundCtrl>();
        pulse.smoothFactor = 0.01f;
        pulse.alphaMin = 0.3f;
        pulse.alphaMax = 1;
        CloudCtrl cloud = Make("Cloud", null, new Vector2(-10, 7)).AddComponent<CloudCtrl>();
        cloud.rychlost = 1;
        cloud.endPosition = 10;

        // Prefabs sit under an inactive parent, so they never run and are never found.
        GameObject prefabs = Make("Prefabs", null, default, false);
        game.kolikPrefab = Make("Kolik", prefabs);
        game.kolikPrefab.tag = "Kolik";
        game.kolikPrefab.AddComponent<Kolik>();
        game.kolikPrefab.AddComponent<CircleCollider2D>();
        game.kolikPrefab.AddComponent<AudioSource>().clip = new AudioClip { name = "Exp" };
        // Triggering BallDestroy on Ball's animator makes the stub send ZnicSe to Ball's
        // behaviours, here AnimEventCom; Instantiate points each copy's fields at its own Ball.
        GameObject ball = Make("Ball", game.kolikPrefab);
        ball.AddComponent<Animator>().clipEndEvents[Animator.StringToHash("BallDestroy")] = "ZnicSe";
        ball.AddComponent<AnimEventCom>();

        game.scoreScreen = Panel("ScoreScreen");
        ScoreScreenCtrl scores = game.scoreScreen.AddComponent<ScoreScreenCtrl>();
        scores.content = Make("Content", game.scoreScreen).transform;
        scores.content.gameObject.AddComponent<RectTransform>();
        scores.zaznamPrefab = Make("Zaznam", prefabs);
        // Each score row is 10 wide and 1 high.
        scores.zaznamPrefab.AddComponent<RectTransform>().rect = new Rect(default, new Vector2(10, 1));
        ScoreZaznamCtrl row = scores.zaznamPrefab.AddComponent<ScoreZaznamCtrl>();
        row.poradiText = AddText(scores.zaznamPrefab, "Poradi");
        row.prezdivkaText = AddText(scores.zaznamPrefab, "Prezdivka");
        row.scoreText = AddText(scores.zaznamPrefab, "Score");
        // The name input starts inactive inside each row.
        row.vstupProJmeno = Make("VstupProJmeno", scores.zaznamPrefab, default, false).AddComponent<InputField>();

        // Waking Global sends Awake and OnEnable to its behaviours; the camera, background and
        // cloud woke when made, and the panels and prefabs stay asleep.
        global.SetActive(true);
        return game;
    }

    /// <summary>The screens that GameCtrl switches between.</summary>
    public static GameObject[] Screens(GameCtrl game) => new[] { game.gameScreen, game.gameUI, game.mainMenu, game.pauseScreen,
        game.endGame, game.scoreScreen, game.reklamaScreen, game.settingsScreen, game.creditsScreen };

    /// <summary>
    /// SetActive comes before parenting and localPosition after it, so the position is relative to
    /// the parent; a null parent makes a root.
    /// </summary>
    static GameObject Make(string name, GameObject parent, Vector2 position = default, bool active = true)
    {
        var made = new GameObject(name);
        made.SetActive(active);
        made.transform.SetParent(parent?.transform);
        made.transform.localPosition = position;
        return made;
    }

    static GameObject Panel(string name) => Make(name, null, default, false);

    /// <summary>
    /// Texts are active children, visible whenever their parent is.
    /// </summary>
    static Text AddText(GameObject parent, string name) => Make(name, parent).AddComponent<Text>();
}
