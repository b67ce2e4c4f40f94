/*
 * Drives a simulated Scene through Engine.Frame and scene.run to check how the player spawns,
 * jumps, respawns after a fall, loses blox and lives on spikes, and earns blox in learn mode.
 * landed gives most tests a settled scene, and spikeHit starts a spike contact in one frame. The
 * tests also write static fields of levelManager, timer and Attractor directly, so each test sets
 * the values it relies on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    // A scene whose player has landed beside the spikes, with the rainbow blox out of the way.
    internal static Scene landed()
    {
        Scene scene = new Scene();
        scene.special.gameObject.SetActive(false);
        scene.player.transform.position = new Vector3(2, 3, 0);
        // One simulated second lets the player drop from (2, 3) and settle; spawn growth alone
        // needs only half a second.
        scene.run(1);
        return scene;
    }

    // Brings a shown spike of the platform in play onto the player, so that their contact begins.
    internal static void spikeHit(Scene scene, int index = 0)
    {
        // The index counts only enabled spike colliders, so hidden spikes are skipped; ElementAt
        // throws if fewer enabled spikes exist than the index needs.
        Transform spike = Object.FindObjectsOfType<PolygonCollider2D>().Where(c => c.enabled).ElementAt(index).transform;
        spike.position = scene.player.transform.position;
        Engine.Frame();
    }

    /// <summary>
    /// Each entry in the AudioSource's played list counts separately, so playing a clip twice gives
    /// 2.
    /// </summary>
    static int played(Component source, AudioClip clip) => source.GetComponent<AudioSource>().played.Count(c => c == clip);

    [Fact]
    public void spawnPlaysItsSoundAndGrowsToFullSizeInHalfASecond()
    {
        Scene scene = new Scene();
        Engine.Frame();
        // Enabled at 0.1, then one frame's growth.
        Assert.Equal(0.14f, scene.player.transform.localScale.x, 3);
        Assert.True(played(scene.player, scene.player.spawnAudio) > 0);
        // At 0.4 s the scale is still below 1, and by 0.5 s it is exactly 1, so growth stops at
        // full size.
        scene.run(0.4f);
        Assert.True(scene.player.transform.localScale.x < 1);
        scene.run(0.1f);
        Assert.Equal(1, scene.player.transform.localScale.x);
        Assert.Equal(3, scene.player.startingPosition.y);
    }

    [Fact]
    public void heldJumpLiftsOnlyAGroundedStillPlayerAndAntiJumpPushesDown()
    {
        Scene scene = landed();
        Rigidbody2D body = scene.player.GetComponent<Rigidbody2D>();
        Animator animator = scene.player.GetComponent<Animator>();
        scene.player.jump();
        Engine.Frame();
        // One frame after jump the upward velocity is 8 to one decimal, and the jump sound has
        // played once.
        Assert.Equal(8, body.velocity.y, 1);
        Assert.Equal(1, played(scene.player, scene.player.jumpAudio));
        scene.run(0.3f);
        Assert.True(animator.GetFloat("vSpeed") > 0);
        Assert.False(animator.GetBool("grounded"));
        // Held in the air, then let go before landing: no second jump.
        scene.player.unTouched();
        scene.run(1.5f);
        Assert.True(animator.GetBool("grounded"));
        // The count is still 1, which shows that letting go did not start a second jump.
        Assert.Equal(1, played(scene.player, scene.player.jumpAudio));
        // antiJump sets a downward velocity of -8 without any frame being run, the mirror of jump.
        scene.player.antiJump();
        Assert.Equal(-8, body.velocity.y, 1);
    }

    [Fact]
    public void touchMakesAGroundedPlayerJumpOnlyWhilePlaying()
    {
        Scene scene = landed();
        // Before level.go the stationary touch plays no jump sound; after go, the same touch makes
        // the player jump.
        Input.touches = new[] { new Touch { phase = TouchPhase.Stationary } };
        Engine.Frame();
        Assert.Equal(0, played(scene.player, scene.player.jumpAudio));
        scene.level.go();
        Engine.Frame();
        Assert.Equal(1, played(scene.player, scene.player.jumpAudio));
        Assert.True(scene.player.GetComponent<Rigidbody2D>().velocity.y > 7);
    }

    [Fact]
    public void fallingOutOfPlayRespawnsAboveTheCameraAtHalfGravity()
    {
        Scene scene = landed();
        Rigidbody2D body = scene.player.GetComponent<Rigidbody2D>();
        // Sixteen units below the last platform is enough for the player to respawn within one
        // frame, at x 0 and 20 above the camera, with no vertical speed and gravity halved until
        // 3.5 s later.
        scene.player.transform.position = new Vector3(2, levelManager.lastPlatform.transform.position.y - 16, 0);
        Engine.Frame();
        Assert.Equal(0, scene.player.transform.position.x);
        Assert.Equal(scene.camera.transform.position.y + 20, scene.player.transform.position.y);
        Assert.Equal(0, body.velocity.y);
        Assert.Equal(0.5f, body.gravityScale);
        scene.run(3.5f);
        Assert.Equal(1, body.gravityScale);
    }

    [Fact]
    public void spikeHitInNormalModeCostsBloxThenALife()
    {
        Scene scene = landed();
        scene.level.go();
        scene.newTexts();
        levelManager.blox = 40;
        spikeHit(scene, 0);
        // From 40 blox, one hit takes between 14 and 28; newTexts is called first to clear the
        // texts that were already there.
        Assert.InRange(levelManager.blox, 40 - 28, 40 - 14);
        Assert.Equal(new[] { "b--" }, scene.newTexts());
        Assert.True(timer.scoreVector.x < 0.05f);
        levelManager.blox = 5;
        spikeHit(scene, 1);
        // With only 5 blox the hit leaves 0, not a negative count.
        Assert.Equal(0, levelManager.blox);
        scene.newTexts();
        spikeHit(scene, 2);
        // With no blox left, the third hit takes a life instead, from 3 to 2, and the player is
        // pushed down.
        Assert.Equal(2, levelManager.lives);
        Assert.Equal(new[] { "ouch!" }, scene.newTexts());
        Assert.True(scene.player.GetComponent<Rigidbody2D>().velocity.y < -7);
    }

    [Fact]
    public void lastLifeExplodesStopsPlayAndEndsTheGameLater()
    {
        Scene scene = landed();
        scene.level.go();
        levelManager.lives = 1;
        Attractor.isAttracting = false;
        Vector3 where = scene.player.transform.position;
        spikeHit(scene);
        Assert.False(scene.player.gameObject.activeSelf);
        Assert.True(scene.explosion.isPlaying);
        Assert.Equal(where.y, scene.explosion.transform.position.y, 2);
        Assert.False(levelManager.isPlaying);
        // The attraction starts between 1.9 s and 2.1 s after death; by 4.1 s it is off again with
        // affectDistance 0, and only then is the game over.
        scene.run(1.9f);
        Assert.False(Attractor.isAttracting);
        scene.run(0.2f);
        Assert.True(Attractor.isAttracting);
        Assert.False(levelManager.isGameOver);
        scene.run(2f);
        Assert.False(Attractor.isAttracting);
        Assert.Equal(0, Attractor.affectDistance);
        Assert.True(levelManager.isGameOver);
    }

    [Fact]
    public void learnModeHitGivesOneBloxOnceUntilThePlayerLeaves()
    {
        Scene scene = landed();
        scene.level.go();
        scene.level.learn();
        scene.newTexts();
        spikeHit(scene, 0);
        // A second hit on a different spike while still in contact gives no extra blox, so the
        // total stays 1.
        spikeHit(scene, 1);
        Assert.Equal(1, levelManager.blox);
        Assert.Equal(new[] { "b++" }, scene.newTexts());
        // Moving the player 10 units away for one frame ends the contact, so the next hit pays
        // again.
        scene.player.transform.position += new Vector3(10, 0, 0);
        Engine.Frame();
        spikeHit(scene, 0);
        Assert.Equal(2, levelManager.blox);
    }
}
