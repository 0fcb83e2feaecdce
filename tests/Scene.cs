using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A scene built by the example's SceneBuilder, saving to a temporary folder, its printed output kept.</summary>
public abstract class Scene : IDisposable
{
    protected readonly string data = Directory.CreateTempSubdirectory().FullName;
    readonly StringWriter output = new StringWriter();
    protected GameCtrl game;

    protected Scene()
    {
        Application.persistentDataPath = data;
        Console.SetOut(output);
    }

    protected ScoreMng Score => game.GetComponent<ScoreMng>();
    protected AudioSource Music => game.GetComponent<AudioSource>();

    /// <summary>Builds the scene (the cross, or the given holes on a row at y 0) and runs its first frame.</summary>
    protected void Start(params float[] row)
    {
        game = SceneBuilder.Build(row.Length == 0 ? null : row.Select(x => new Vector2(x, 0)));
        Engine.Frame();
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(game, command);
    }

    /// <summary>The printed output since the last call.</summary>
    protected string Output()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected string[] Shown() => SceneBuilder.Screens(game).Where(s => s.activeInHierarchy).Select(s => s.name).ToArray();

    protected GameObject PegAt(float x, float y) => Enumerable.Range(0, game.diryPrefab.transform.childCount)
        .Select(i => game.diryPrefab.transform.GetChild(i)).Single(h => h.position == new Vector3(x, y, 0)).GetComponent<Dira>().kolikNaDire;

    /// <summary>o for a peg, . for an empty hole, in the order of the holes.</summary>
    protected string Board() => string.Concat(Enumerable.Range(0, game.diryPrefab.transform.childCount)
        .Select(i => game.diryPrefab.transform.GetChild(i).GetComponent<Dira>().kolikNaDire != null ? 'o' : '.'));

    public void Dispose()
    {
        Engine.Clear();
        Application.platform = RuntimePlatform.LinuxPlayer;
        Application.quitRequested = false;
        Screen.width = 1080;
        Screen.height = 1920;
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Directory.Delete(data, true);
    }
}
