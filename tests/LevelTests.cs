/*
 * Checks platform replacement, the levelManager buttons, the Attractor's range, and the top-level
 * program fed scripted console input. Each test builds its own Scene, which resets the engine
 * first.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game's state is static, so tests run one at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
    [Fact]
    public void platformGoesAfterItsTimeAndTheNextTakesItsPlace()
    {
        Scene scene = new Scene();
        // This one frame runs levelManager.Start, which makes the first platform copy.
        Engine.Frame();
        GameObject first = levelManager.lastPlatform;
        // With the first frame, 146 frames (2.92 s) leave the platform active, and 10 more (3.12
        // s) find it deactivated along with its spikes.
        scene.run(2.9f);
        Assert.True(first.activeSelf);
        scene.run(0.2f);
        Assert.False(first.activeSelf);
        foreach (Transform spike in first.transform) Assert.False(spike.gameObject.activeSelf);
        Assert.NotSame(first, levelManager.lastPlatform);
        Assert.True(levelManager.lastPlatform.activeSelf);
        // The replacement appears at levelManager's x, which is 4.
        Assert.Equal(scene.level.transform.position.x, levelManager.lastPlatform.transform.position.x);
    }

    [Fact]
    public void buttonsStartPlaySwitchModesAndQuit()
    {
        Scene scene = new Scene();
        Engine.Frame();
        Assert.Equal(3, levelManager.lives);
        Assert.False(levelManager.isPlaying);
        scene.level.go();
        scene.level.relax();
        scene.level.learn();
        Assert.True(levelManager.isPlaying && levelManager.easyMode && levelManager.learnMode);
        scene.level.relax();
        scene.level.learn();
        Assert.False(levelManager.easyMode || levelManager.learnMode);
        scene.level.exit();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void attractorPullsOnlyNearBodiesWhileOn()
    {
        Scene scene = new Scene();
        // The attractor sits at (12, 10) with reach 5, so only the body 2 units away is pulled;
        // each of the 5 frames adds 20 × 0.02 = 0.4 toward it, giving about -2 in x.
        Rigidbody2D near = body(scene.attractor.transform.position + new Vector3(2, 0, 0));
        Rigidbody2D far = body(scene.attractor.transform.position + new Vector3(20, 0, 0));
        scene.run(0.1f);
        Assert.True(near.velocity.x < 0);
        Assert.Equal(0, far.velocity.x);
        Attractor.isAttracting = false;
        near.velocity = Vector2.zero;
        scene.run(0.1f);
        Assert.Equal(0, near.velocity.x);
    }

    static Rigidbody2D body(Vector3 position)
    {
        GameObject made = new GameObject("body");
        made.transform.position = position;
        Rigidbody2D body = made.AddComponent<Rigidbody2D>();
        // With no gravity, only the attractor can change the velocity, so the far body's x stays
        // exactly 0.
        body.gravityScale = 0;
        return body;
    }

    [Fact]
    public void startRunsTypedCommandsAndPrintsTheScoreBoard()
    {
        TextReader input = Console.In;
        TextWriter output = Console.Out;
        StringWriter printed = new StringWriter();
        // exit sets Application.hasQuit and continues, and the loop checks that before reading
        // again, so the jump line is never read or echoed.
        Console.SetIn(new StringReader("go\nlearn\nexit\njump\n"));
        Console.SetOut(printed);
        try {
            typeof(Scene).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        } finally {
            Console.SetIn(input);
            Console.SetOut(output);
        }
        string text = printed.ToString();
        Assert.Contains("> go\nHealth blox: ", text);
        Assert.Contains("lives: 3\nTime blox: ", text);
        Assert.Contains("> learn", text);
        Assert.DoesNotContain("> jump", text);
    }
}
