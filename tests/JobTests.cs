/*
 * Drives the game through its jobs, one fact each. Every test builds a scene with Start, either
 * the full cross or one row of holes at y 0. It then feeds commands such as "drag x y toX toY",
 * "wait n", "key Escape" or a control method name through Do. Finally it checks the screens shown,
 * the board, the texts, the music and the files written to the temporary data folder, stepping
 * Engine.Frame itself where a test needs finer steps than the commands give.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One test for each job the game offers, each game started as the example starts it.</summary>
public class JobTests : Scene
{
    [Fact]
    public void StartsOnTheMainMenuWithTheMenuTrackFromZero()
    {
        Start();
        // Shown lists the active screens by name, so the main menu must be the only one up.
        Assert.Equal(new[] { "MainMenu" }, Shown());
        Assert.True(Music.isPlaying);
        Assert.Equal(("Moon Garden", 0f), (Music.clip.name, Music.time));
    }

    [Fact]
    public void NewGameFillsEveryHoleButTheCentre()
    {
        Start();
        Do("GameCtrl.StartGame");
        Assert.Equal(new[] { "GameScreen", "GameUI" }, Shown());
        // Board writes one character per hole in child order: 16 pegs, the empty centre, then 16
        // more, 33 holes in all.
        Assert.Equal("oooooooooooooooo.oooooooooooooooo", Board());
        Assert.Equal(("0", "0:0:0"), (game.scoreText.text, game.timeText.text));
        Assert.Equal("Power Up", Music.clip.name);
    }

    [Fact]
    public void AJumpTakesTheJumpedPegAndScores()
    {
        Start();
        Do("GameCtrl.StartGame");
        // Holes sit 2 units apart, so the peg at (0, 4) jumps over (0, 2) into the empty centre at
        // (0, 0).
        GameObject jumped = PegAt(0, 2), jumping = PegAt(0, 4);
        Do("drag 0 4 0 0");
        Assert.Equal((null, null, jumping), (PegAt(0, 4), PegAt(0, 2), PegAt(0, 0)));
        // The taken peg compares equal to null, yet the reference still reaches its components:
        // its sound is playing and its collider is off.
        Assert.True(jumped == null);
        Assert.True(jumped.GetComponent<AudioSource>().isPlaying);
        Assert.False(jumped.GetComponent<CircleCollider2D>().enabled);
        // One jump is worth 10 000, shown with a space between the thousands.
        Assert.Equal("10 000", game.scoreText.text);
        Assert.Equal(Animator.StringToHash("ScoreUp"), game.scoreText.GetComponent<Animator>().lastTrigger);
    }

    [Fact]
    public void TheClockStartsAtTheFirstPressAndShowsMinutesSecondsMilliseconds()
    {
        Start();
        Do("GameCtrl.StartGame", "wait 10");
        // Ten frames of waiting leave the clock at zero; only the mouse press on the next frame
        // starts it.
        Assert.Equal(0, Score.GameTime);
        Input.SetMouseButton(true);
        Engine.Frame();
        Input.SetMouseButton(false);
        // 61020 ms is 1 minute, 1 second and 20 ms, which the text must show as 1:1:20 with no
        // zero padding; the text is read one frame after GameTime reaches that value.
        while (Score.GameTime < 61020)
            Engine.Frame();
        Engine.Frame();
        Assert.Equal("1:1:20", game.timeText.text);
    }

    [Fact]
    public void TheGameEndsWhenNoPegCanJump()
    {
        // Four holes at x -4, -2, 0 and 2; the first jump lands on 0, so that hole starts empty.
        Start(-4, -2, 0, 2);
        Do("GameCtrl.StartGame", "drag -4 0 0 0");
        // After -4 jumps into 0, the pegs at 0 and 2 can still jump, so the end screen stays
        // hidden.
        Assert.False(game.endGame.activeSelf);
        // 2 over 0 into -2 leaves one peg with nothing to jump, which must end the game.
        Do("drag 2 0 -2 0");
        Assert.Equal(new[] { "GameScreen", "EndGame" }, Shown());
        // Two jumps make the base 20 000, and the total 29 934 is that base plus the 9 934 time
        // bonus.
        Assert.Equal(new[] { "20 000", "0:0:660", "9 934", "29 934" },
            new[] { game.baseScoreEnd, game.gameTimeEnd, game.timeBonusEnd, game.totalScoreEnd }.Select(t => t.text));
    }

    [Fact]
    public void EscapeOrTheBackgroundPausesTheGameAndItsClock()
    {
        Start();
        // The pause screen's texts must copy the score of the single jump and the clock at that
        // moment.
        Do("GameCtrl.StartGame", "drag 0 4 0 0", "key Escape");
        Assert.Equal(new[] { "PauseScreen" }, Shown());
        Assert.Equal(("10 000", "0:0:400"), (game.baseScorePauseText.text, game.gameTimePauseText.text));
        // Pausing swaps back to the menu track.
        Assert.Equal("Moon Garden", Music.clip.name);
        float stopped = Score.GameTime;
        // Five waits on the pause screen leave GameTime unchanged; after ResumeGame the same wait
        // moves it on.
        Do("wait 5");
        Assert.Equal(stopped, Score.GameTime);
        Do("GameCtrl.ResumeGame", "wait 5");
        Assert.Equal(new[] { "GameScreen", "GameUI" }, Shown());
        Assert.True(Score.GameTime > stopped);
        // Sending the application to the background must open the pause screen just as Escape
        // does.
        Do("background");
        Assert.Equal(new[] { "PauseScreen" }, Shown());
    }

    [Fact]
    public void AFinishedGameIsSavedToTheHighScoreTable()
    {
        // Three holes at x -4, -2 and 0: the one jump from -4 into 0 leaves a single peg and ends
        // the game.
        Start(-4, -2, 0);
        // Building the scene leaves an empty score file in the data folder.
        Assert.Equal("", File.ReadAllText(Path.Combine(data, "score.txt")));
        Do("GameCtrl.StartGame", "drag -4 0 0 0", "GameCtrl.ScoreScreen", "type Ada", "ScoreScreenCtrl.MainMenu");
        Assert.Equal(new[] { "ReklamaScreen" }, Shown());
        // Each entry is a name;score line, the score with no thousands space.
        Assert.Equal(new[] { "Ada;19978" }, File.ReadAllLines(Path.Combine(data, "score.txt")));
        // The rebuilt scene must read the table back from the file and show rank, name and spaced
        // score.
        Engine.Clear();
        Start();
        Do("GameCtrl.ScoreScreen");
        Assert.Equal(new[] { "1", "Ada", "19 978" }, Engine.FindActive<UnityEngine.UI.Text>().Select(t => t.text));
    }

    [Fact]
    public void TheSlidersSetTheVolumesThatAreSavedAndReadBack()
    {
        Start();
        // The settings file starts empty and both sliders start at 0.5.
        Assert.Equal("", File.ReadAllText(Path.Combine(data, "settings.txt")));
        Do("GameCtrl.SettingsScreen");
        var sliders = game.settingsScreen.GetComponent<SettingsScreenCtrl>();
        Assert.Equal((0.5f, 0.5f), (sliders.musicSlider.value, sliders.fxSlider.value));
        // The music slider's change must reach Settings.musicVolume at once, before anything is
        // saved.
        Do("music 0.25", "fx 0.75");
        Assert.Equal(0.25f, game.GetComponent<Settings>().musicVolume);
        // UlozNastaveni writes the file that the rebuilt scene reads back below.
        Do("Settings.UlozNastaveni");
        Engine.Clear();
        Start();
        Do("GameCtrl.SettingsScreen");
        Assert.Equal((0.25f, 0.75f), (sliders.musicSlider.value, sliders.fxSlider.value));
    }

    [Fact]
    public void BackReturnsToTheScreenThatOpenedSettingsOrCredits()
    {
        Start();
        // Back returns to whichever screen opened credits or settings: the main menu here, the
        // pause screen after the second run.
        Do("GameCtrl.CreditsScreen");
        Assert.Equal(new[] { "CreditsScreen" }, Shown());
        Do("GameCtrl.Back");
        Assert.Equal(new[] { "MainMenu" }, Shown());
        Do("GameCtrl.StartGame", "GameCtrl.PauseGame", "GameCtrl.SettingsScreen", "GameCtrl.Back");
        Assert.Equal(new[] { "PauseScreen" }, Shown());
    }

    [Fact]
    public void TheAdScreenTheStoreLinkAndExit()
    {
        Start();
        // The store link only prints an Application.OpenURL line and leaves the ReklamaScreen
        // shown.
        Do("GameCtrl.ReklamaScreen", "GameCtrl.DoObchodu");
        Assert.Equal(new[] { "ReklamaScreen" }, Shown());
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.Renrilin.SolitaireBalls", Output());
        Do("GameCtrl.ExitGame");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TheMenuTrackStartsAtZeroOrStartTimeAfterTheFirstTime()
    {
        Start();
        var starts = new HashSet<float>();
        // Forty calls to HrajMoon must leave Music.time at exactly the two start values 0 and 2.5,
        // and no other.
        for (int i = 0; i < 40; i++)
        {
            game.GetComponent<AudioCtrl>().HrajMoon();
            starts.Add(Music.time);
        }
        Assert.Equal(new[] { 0f, 2.5f }, starts.OrderBy(t => t));
    }

    [Fact]
    public void AndroidAudioGoesThroughMediaPlayersAndASoundPool()
    {
        // The platform is set before Start so the scene is built for Android; Dispose sets it back
        // to LinuxPlayer.
        Application.platform = RuntimePlatform.Android;
        Start();
        string log = Output();
        // Made returns the handle printed after the arrow on the first log line for the given Java
        // call, so later calls on that object can be matched.
        string Made(string java) => Regex.Match(log, Regex.Escape(java) + @" -> (\S+)").Groups[1].Value;
        string moon = Made("new android.media.MediaPlayer()"), pool = Made("new android.media.SoundPool(16, 3, 0)");
        // Made only finds the first MediaPlayer, so the second one, paired with Power Up.ogg
        // below, is read from the second match.
        string power = Regex.Matches(log, @"new android\.media\.MediaPlayer\(\) -> (\S+)")[1].Groups[1].Value;
        // exp is the id the pool returns for Exp.ogg, loaded from the descriptor that openFd gave.
        string exp = Made($"{pool}.load({Made("openFd(Exp.ogg)")}, 1)");
        foreach (var (player, file) in new[] { (moon, "Moon Garden.mp3"), (power, "Power Up.ogg") })
        {
            Assert.Contains($"{player}.setDataSource({Made($"openFd({file})")})", log);
            Assert.Contains($"{player}.setLooping(True)", log);
            Assert.Contains($"{player}.setVolume(0.5, 0.5)", log);
        }
        // Each log line starts with "Java: ", and the first frame ends by playing the menu player
        // from 0.
        Assert.EndsWith($"{moon}.seekTo(0)\nJava: {moon}.start()\n", log);
        game.enabled = false;
        // A pause and resume while the game is disabled must pause the menu player, ask the Power
        // Up player whether it plays and restart the menu player.
        Engine.Send("OnApplicationPause", true);
        Engine.Send("OnApplicationPause", false);
        game.enabled = true;
        Assert.EndsWith($"{moon}.pause()\nJava: {power}.isPlaying() -> False\nJava: {moon}.start()\n", Output());
        Do("GameCtrl.StartGame");
        // Starting a game pauses the menu player, then starts Power Up from 0.
        Assert.Matches($@"{moon}\.pause\(\)[\s\S]*{power}\.seekTo\(0\)\nJava: {power}\.start\(\)", Output());
        Do("drag 0 4 0 0");
        // The jump plays the exp sound once at the fx volume of 0.5 on both sides.
        Assert.Contains($"{pool}.play({exp}, 0.5, 0.5, 1, 0, 1)", Output());
        Do("key Escape", "GameCtrl.SettingsScreen", "music 0.8");
        log = Output();
        // The music slider sets the volume of both players.
        Assert.Contains($"{moon}.setVolume(0.8, 0.8)", log);
        Assert.Contains($"{power}.setVolume(0.8, 0.8)", log);
        // While a touch is held the fx slider plays nothing; the sound at the new volume 0.2 comes
        // on the first frame after the touch ends.
        Input.touchCount = 1;
        Do("fx 0.2");
        Input.touchCount = 0;
        Assert.DoesNotContain(".play(", Output());
        Engine.Frame();
        Assert.Contains($"{pool}.play({exp}, 0.2, 0.2, 1, 0, 1)", Output());
        // Going to the background during a game pauses Power Up; coming back restarts the menu
        // player last.
        Do("GameCtrl.ResumeGame", "background");
        Assert.Contains($"{power}.pause()", Output());
        Do("foreground");
        Assert.EndsWith($"{moon}.start()\n", Output());
        Engine.Clear();
        // Clearing unloads the sound, then releases the pool and both players in that order;
        // Substring(6) strips the "Java: " prefix.
        Assert.Equal(new[] { $"{pool}.unload({exp}) -> False", $"{pool}.release()", $"{moon}.release()", $"{power}.release()" },
            Output().Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.Substring(6)));
    }

    [Fact]
    public void TheCameraFitsThePlayAreaWhenTheAspectChanges()
    {
        Start();
        // The default 1080 by 1920 screen has aspect 0.5625, so the half-height is expected at 8 /
        // 0.5625 ≈ 14.22 and y at -8 + 14.22 ≈ 6.22, keeping the view's bottom edge at -8.
        Assert.Equal((8 / 0.5625f, -8 + 8 / 0.5625f), (Camera.main.orthographicSize, Camera.main.transform.position.y));
        Screen.width = 1920;
        Screen.height = 1080;
        Engine.Frame();
        // At 1920 by 1080 the half-height is expected at 8 and y at 0, a view from -8 to 8.
        Assert.Equal((8f, 0f), (Camera.main.orthographicSize, Camera.main.transform.position.y));
    }

    [Fact]
    public void TheBackgroundAlphaPulsesBetweenItsBounds()
    {
        Start();
        var alphas = new List<float>();
        // Samples 300 frames of the Background alpha; the peak must fall between 1 and 1.011 and
        // the lowest value after it between 0.289 and 0.3.
        for (int i = 0; i < 300; i++, Engine.Frame())
            alphas.Add(GameObject.Find("Background").GetComponent<SpriteRenderer>().color.a);
        int peak = alphas.IndexOf(alphas.Max());
        Assert.InRange(alphas[peak], 1f, 1.011f);
        Assert.InRange(alphas.Skip(peak).Min(), 0.289f, 0.3f);
    }

    [Fact]
    public void CloudsMoveRightAndWrapBack()
    {
        Start();
        Transform cloud = GameObject.Find("Cloud").transform;
        // Ninety-nine waits bring the cloud to x -8 to three decimals; once it passes 10, the next
        // frame puts it back at -10.
        Do("wait 99");
        Assert.Equal(-8, cloud.position.x, 3);
        while (cloud.position.x < 10)
            Engine.Frame();
        Engine.Frame();
        Assert.Equal(-10, cloud.position.x);
    }

    [Fact]
    public void TheProbesLogAndDraw()
    {
        GameObject Probe(string tag, float x)
        {
            // Each probe is a circle collider of the default radius 0.5 at (x, 0), known by its
            // tag.
            var probe = new GameObject { tag = tag };
            probe.transform.position = new Vector2(x, 0);
            probe.AddComponent<CircleCollider2D>();
            return probe;
        }
        GameObject a = Probe("A", 0);
        a.AddComponent<OverLapPokus>();
        a.AddComponent<RayPokus>();
        Probe("B", 0.6f);
        Probe("Cerna", 3);
        var guide = a.AddComponent<ShurikenToSpritesheetGameViewGuide>();
        Engine.Frame();
        // "A B Cerna " matches RaycastAll's nearest-first order for a ray from A along +x: A holds
        // the origin and counts at 0, B enters at 0.6 - 0.5 = 0.1, Cerna at 3 - 0.5 = 2.5. "B "
        // matches OverlapCollider from A, since only B's centre lies closer than 0.5 + 0.5.
        Assert.Equal(new[] { "Debug.Log: A B Cerna ", "Debug.Log: B " }, Output().Split('\n', System.StringSplitOptions.RemoveEmptyEntries));
        // On the default screen the guide is a 1080 square at y (1920 - 1080) / 2 = 420, centred
        // vertically.
        Assert.Equal((0f, 420f, 1080f, 1080f, 0.25f), (guide.position.x, guide.position.y, guide.size.x, guide.size.y, GUI.color.a));
    }
}
