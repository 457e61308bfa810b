using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example afresh for each test, with its settings in a file of the test's own, and
/// reads what it prints.
/// </summary>
public abstract class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string prefs = Path.GetTempFileName();
    int read;

    protected Play()
    {
        Console.SetOut(output);
        PlayerPrefs.path = prefs;
        MainMenu.maxKeysCollectedArray = new int[3];
        Program.Start();
    }

    /// <summary>No script may have thrown while the test ran.</summary>
    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
        Assert.DoesNotContain("Error:", output.ToString());
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    /// <summary>What was printed since the last call.</summary>
    protected string Said()
    {
        string said = output.ToString().Substring(read);
        read += said.Length;
        return said;
    }

    protected static GameObject Named(string name) => Engine.Active().FirstOrDefault(go => go.name == name);

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    protected static GameObject Player => Named("Player");

    /// <summary>Loads a level from the main menu, as its button does, and runs its first frame.</summary>
    protected static void Level(int n) => Run("click LoadLevel" + n, "wait 2");

    /// <summary>Sets the player down at x on the ground.</summary>
    protected static void Put(float x, float y = 0.5f) => Player.transform.position = new Vector3(x, y, 0);

    protected static float Health => GameController.playerHealth;

    protected static float X(string name) => Named(name).transform.position.x;

    /// <summary>The lowest and highest x that the object reaches over the frames.</summary>
    protected static (float low, float high) Span(string name, int frames)
    {
        float low = float.MaxValue, high = float.MinValue;
        for (int i = 0; i < frames; i++)
        {
            Run("wait");
            low = System.Math.Min(low, X(name));
            high = System.Math.Max(high, X(name));
        }
        return (low, high);
    }
}
