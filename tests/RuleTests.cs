/*
 * Checks the rules behind the jobs: refused jumps change nothing, the score table is ranked by
 * score on screen and in the file, and the settings file keeps only the two volume keys.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and error paths that the jobs rest on.</summary>
public class RuleTests : Scene
{
    [Fact]
    public void AJumpIsRefusedOntoAnOccupiedHoleAtAWrongDistanceOrOverNoPeg()
    {
        Start();
        Do("GameCtrl.StartGame", "drag 0 4 0 0");
        string board = Board();
        // After the opening jump, (2, 4) to (2, 0) lands on a peg, (0, -4) to (0, 2) spans 6
        // units, and (0, 6) to (0, 2) crosses the emptied (0, 4).
        foreach (var (x, y, toX, toY) in new[] { (2, 4, 2, 0), (0, -4, 0, 2), (0, 6, 0, 2) })
        {
            GameObject peg = PegAt(x, y);
            Do($"drag {x} {y} {toX} {toY}");
            Assert.Equal((board, "10 000", peg), (Board(), game.scoreText.text, PegAt(x, y)));
            // A refused peg goes back to within 0.01 of its hole.
            Assert.True(Vector2.Distance(peg.transform.position, new Vector2(x, y)) < 0.01f);
        }
    }

    [Fact]
    public void TheScoreTableIsRankedByScoreAndSavedInThatOrder()
    {
        string file = Path.Combine(data, "score.txt");
        File.WriteAllLines(file, new[] { "Bo;10000", "Al;30000", "Cy;20000" });
        Start(-4, -2, 0);
        Do("GameCtrl.StartGame", "drag -4 0 0 0", "GameCtrl.ScoreScreen", "type Ada");
        // The third row shows no name among the active Text components, while the saved line still
        // records Ada.
        Assert.Equal(new[] { "1", "Al", "30 000", "2", "Cy", "20 000", "3", "19 978", "4", "Bo", "10 000" },
            Engine.FindActive<Text>().Select(t => t.text));
        Do("ScoreScreenCtrl.MainMenu");
        Assert.Equal(new[] { "Al;30000", "Cy;20000", "Ada;19978", "Bo;10000" }, File.ReadAllLines(file));
    }

    [Fact]
    public void SettingsIgnoreUnknownKeysAndSaveBothVolumes()
    {
        string file = Path.Combine(data, "settings.txt");
        // The unknown key Jas is dropped, and the missing music volume is saved at its 0.5
        // default.
        File.WriteAllLines(file, new[] { "Jas;9", "FxVolume;0.75" });
        Start();
        Do("Settings.UlozNastaveni");
        Assert.Equal(new[] { "MusicVolume;0.5", "FxVolume;0.75" }, File.ReadAllLines(file));
    }
}
