using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads one of the example's scenes and plays typed commands through the example's host.
/// </summary>
public sealed class Game
{
    static bool s_Registered;
    readonly StringWriter output = new StringWriter();
    readonly Host host;

    public Game(string scene)
    {
        if (!s_Registered)
        {
            Scenes.Register();
            SceneManager.Register("Empty", () => { });
            s_Registered = true;
        }
        // The last test's scene goes first: what its objects do as they go is not this test's.
        SceneManager.LoadNow("Empty");
        UnityEngine.Random.InitState(1);
        Engine.Errors.Clear();
        host = new Host(output);
        host.Start(scene);
        // The first frame runs every Start, the second the Starts of what those made.
        host.Execute("2");
    }

    /// <summary>
    /// Runs commands such as "30 Jump Horizontal=1", then checks that no script threw.
    /// </summary>
    public Game Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            host.Execute(command);
        }
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
        return this;
    }

    /// <summary>
    /// The lines printed since the last call.
    /// </summary>
    public string[] Printed()
    {
        var lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        output.GetStringBuilder().Clear();
        return lines;
    }

    public bool Heard(string clip)
    {
        return Printed().Contains("sound " + clip);
    }

    /// <summary>
    /// Frames run until the condition holds, at most max.
    /// </summary>
    public int Until(Func<bool> condition, int max = 1000)
    {
        for (int frames = 0; frames < max; frames++)
        {
            if (condition())
            {
                return frames;
            }
            Do("1");
        }
        throw new Xunit.Sdk.XunitException("condition not met in " + max + " frames");
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static Player Player
    {
        get { return Get<Player>("Main Lizard"); }
    }

    /// <summary>
    /// The live Lunger: EnemySpawn's clone of the scene's one.
    /// </summary>
    public static Lunger Lunger
    {
        get { return UnityEngine.Object.FindObjectsOfType<Lunger>().Single(); }
    }

    /// <summary>
    /// Puts the player at x on the ground, as a checkpoint respawn would.
    /// </summary>
    public Game At(float x, float y = 0.48f)
    {
        Player.transform.position = new Vector3(x, y, 0);
        return Do("1");
    }
}
