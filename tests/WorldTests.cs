/*
 * Checks the world around the player: the scoreboard timer, Sparky's waiting spot and best-time
 * record, the rainbow blox pickup, the ufo target, the sword's rest and attack poses, hidden
 * spikes in each mode, and where the touch controls sit on screen. Most tests start from
 * PlayerTests.landed or a fresh Scene and move time forward with scene.run or Engine.Frame. They
 * set the static fields of levelManager and timer directly, and near compares positions with a
 * tolerance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// The Euclidean distance is compared with the tolerance, 0.01 units by default, so small float
    /// drift passes; on failure the message prints both vectors component by component.
    /// </summary>
    static void near(Vector3 expected, Vector3 actual, float within = 0.01f) =>
        Assert.True(Vector3.Distance(expected, actual) <= within, $"{actual.x}, {actual.y}, {actual.z} is not near {expected.x}, {expected.y}, {expected.z}");

    [Fact]
    public void scoreBoardTimeGrowsOnlyInNormalPlayAndIsZeroAtNoLives()
    {
        Scene scene = PlayerTests.landed();
        levelManager.blox = 12;
        scene.level.go();
        scene.run(1);
        Assert.InRange(timer.playTime, 1.38f, 1.42f);
        // The board shows health blox, lives and playTime with three decimals, one per line.
        Assert.Equal($"Health blox: 12\nlives: 3\nTime blox: {timer.playTime:0.000}", scene.board.text);
        // scoreVector.x is reset to 0, rises to between 0.2 and 0.8 after 0.5 s, and is exactly 1
        // after 2 s, so it stops at 1.
        timer.scoreVector = Vector3.zero;
        scene.run(0.5f);
        Assert.InRange(timer.scoreVector.x, 0.2f, 0.8f);
        scene.run(1.5f);
        Assert.Equal(1, timer.scoreVector.x);
        scene.level.relax();
        scene.run(1);
        // In relax mode playTime stays near zero instead of growing.
        Assert.True(timer.playTime < 0.03f);
        scene.level.relax();
        levelManager.lives = 0;
        scene.run(0.1f);
        // With zero lives playTime is exactly 0, whatever the mode.
        Assert.Equal(0, timer.playTime);
    }

    [Fact]
    public void sparkyWaitsAwayUntilNoLivesAreLeftAndKeepsTheBestTime()
    {
        Scene scene = PlayerTests.landed();
        // While lives remain, Sparky waits at an offset of (-12, 7, -5) from the last platform,
        // with its text hidden.
        near(levelManager.lastPlatform.transform.position + new Vector3(-12, 7, -5), scene.sparky.transform.position);
        Assert.False(scene.sparky.text.gameObject.activeSelf);
        levelManager.lives = 0;
        scene.run(0.5f);
        // Half a second after the lives run out, Sparky is at (6, 3, 5) from the player and its
        // text shows.
        near(scene.player.transform.position + new Vector3(6, 3, 5), scene.sparky.transform.position);
        Assert.True(scene.sparky.text.gameObject.activeSelf);
        // A time of 5 followed by 3 leaves 5 saved under "timeBlox", so a lower time does not
        // replace the stored best.
        timer.playTime = 5;
        Engine.Frame();
        timer.playTime = 3;
        Engine.Frame();
        Assert.Equal(5, PlayerPrefs.GetFloat("timeBlox"));
    }

    [Fact]
    public void rainbowBloxIsCollectedThenComesBackFromSparky()
    {
        Scene scene = new Scene();
        scene.player.transform.position = new Vector3(2, 3, 0);
        scene.run(0.5f);
        // The loop runs at most 150 frames and stops on the first frame that blox becomes nonzero.
        for (int frame = 0; frame < 150 && levelManager.blox == 0; frame++) Engine.Frame();
        Assert.Equal(scene.special.bloxGained, levelManager.blox);
        // After pickup the rainbow blox is parked far below play, at (-15, -1000, 0).
        near(new Vector3(-15, -1000, 0), scene.special.transform.position);
        TextMesh[] texts = Object.FindObjectsOfType<TextMesh>();
        // The assertions expect the first TextMesh to be the green "b++" and the second one of the
        // compliments, in that order.
        Assert.Equal("b++", texts[0].text);
        Assert.Equal(new Color(73.0f / 255.0f, 207.0f / 255.0f, 101.0f / 255.0f), texts[0].color);
        Assert.Contains(texts[1].text, scene.special.compliments);
        Assert.Single(scene.special.GetComponent<AudioSource>().played, scene.special.got);
        Engine.Frame();
        // Back at Sparky, then one step of flight toward the player.
        near(scene.sparky.transform.position, scene.special.transform.position, 0.61f);
    }

    [Fact]
    public void rainbowBloxFliesTenTimesFasterAfterDeath()
    {
        Scene scene = PlayerTests.landed();
        scene.special.gameObject.SetActive(true);
        scene.special.transform.position = scene.player.transform.position + new Vector3(0, 20, 0);
        Engine.Frame();
        // step is how far the blox moves toward the player in one frame, starting 20 units above.
        float step = 20 - Vector3.Distance(scene.player.transform.position, scene.special.transform.position);
        levelManager.lives = 0;
        scene.special.transform.position = scene.player.transform.position + new Vector3(0, 20, 0);
        Engine.Frame();
        // After death the same start gives ten times that step, to two decimals.
        Assert.Equal(step * 10, 20 - Vector3.Distance(scene.player.transform.position, scene.special.transform.position), 2);
    }

    [Fact]
    public void ufoHoversTowardItsTargetThenAboveThePlayerOncePlaying()
    {
        Scene scene = new Scene();
        Engine.Frame();
        // The first target is (0, 6, 0), and one second of hovering shortens the distance to it.
        near(new Vector3(0, 6, 0), scene.ufo.getTarget());
        float distance = Vector3.Distance(scene.ufo.transform.position, scene.ufo.getTarget());
        scene.run(1);
        Assert.True(Vector3.Distance(scene.ufo.transform.position, scene.ufo.getTarget()) < distance);
        scene.ufo.changeTarget(new Vector3(3, 3, 0));
        Engine.Frame();
        // changeTarget takes effect by the next frame.
        near(new Vector3(3, 3, 0), scene.ufo.getTarget());
        scene.level.go();
        Engine.Frame();
        // After level.go the target follows the player, 5 units above.
        near(scene.player.transform.position + new Vector3(0, 5, 0), scene.ufo.getTarget());
    }

    [Fact]
    public void swordRestsBesideItsTargetAndSpinsAsideWhileAttacking()
    {
        Scene scene = PlayerTests.landed();
        // At rest the sword sits at (-0.25, 1.08, -2) from the player, with a z angle of 30.8.
        Vector3 rest = scene.player.transform.position + new Vector3(-0.25f, 1.08f, -2);
        near(rest, scene.sword.transform.position);
        Assert.Equal(30.8f, scene.sword.transform.eulerAngles.z);
        scene.sword.Attack();
        scene.run(0.5f);
        // Half a second of attack moves it by (1.414, -1.414), a distance of 2 down and to the
        // right, and changes its angle; notAttack brings both back within half a second.
        near(rest + new Vector3(1.414f, -1.414f, 0), scene.sword.transform.position);
        Assert.NotEqual(30.8f, scene.sword.transform.eulerAngles.z);
        scene.sword.notAttack();
        scene.run(0.5f);
        near(rest, scene.sword.transform.position);
        Assert.Equal(30.8f, scene.sword.transform.eulerAngles.z);
    }

    [Fact]
    public void spikesHideAboutOneInTenThenAllInEasyModeAndGreyInLearnMode()
    {
        Scene scene = new Scene();
        Engine.Frame();
        // Thirty extra platforms, at y -50, -55, down to -195, give enough spikes for the hiding
        // rate to show.
        for (int i = 0; i < 30; i++) Object.Instantiate(scene.level.platform, new Vector3(0, -50 - 5 * i, 0), Quaternion.identity);
        scene.run(0.1f);
        PolygonCollider2D[] spikes = Object.FindObjectsOfType<PolygonCollider2D>();
        Assert.All(spikes, spike => Assert.Equal("Spike", spike.gameObject.tag));
        bool[] hidden = spikes.Select(spike => !spike.enabled).ToArray();
        // Hiding is random, so the count is only bounded between 2 and 20.
        Assert.InRange(hidden.Count(h => h), 2, 20);
        scene.run(1);
        // After one second each hidden spike's sprite is also off, matching its disabled collider.
        Assert.Equal(hidden, spikes.Select(spike => !spike.GetComponent<SpriteRenderer>().enabled));
        scene.level.relax();
        scene.run(0.1f);
        // In relax mode every spike loses both its collider and its sprite.
        Assert.All(spikes, spike => Assert.False(spike.enabled || spike.GetComponent<SpriteRenderer>().enabled));
        scene.level.relax();
        scene.level.learn();
        scene.run(0.1f);
        // Learn mode brings back the same hidden set and tints every spike grey at half alpha.
        Assert.Equal(hidden, spikes.Select(spike => !spike.enabled));
        Assert.All(spikes, spike => Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), spike.GetComponent<SpriteRenderer>().color));
    }

    [Fact]
    public void touchControlsSitAtTheScreensCornersAndShowTheModes()
    {
        Scene scene = new Scene();
        Engine.Frame();
        touchControls controls = scene.controls;
        Vector3 topLeft = scene.camera.ViewportToWorldPoint(new Vector3(0, 1, 0));
        Vector3 bottomRight = scene.camera.ViewportToWorldPoint(new Vector3(1, 0, 0));
        // The exit button sits 5.5 in from the left and 2 down from the top at z -3, and the relax
        // and learn buttons follow to its right.
        near(new Vector3(topLeft.x + 5.5f, topLeft.y - 2, -3), controls.exitButton.position);
        Assert.True(controls.exitButton.position.x < controls.relaxButton.position.x && controls.relaxButton.position.x < controls.learnButton.position.x);
        Assert.Equal(bottomRight.y + 2.5f, controls.goButton.position.y);
        // The go and jump buttons sit 2.5 above the bottom, and jump is 5.5 in from the right at z
        // -9.
        near(new Vector3(bottomRight.x - 5.5f, bottomRight.y + 2.5f, -9), controls.jumpButton.position);
        // The scale is the visible world width divided by 40: orthographicSize times 2 gives the
        // view height, and the screen ratio turns that into width. For example, a size of 5 on a
        // 1600x900 screen gives 10 * 1600 / 900 / 40 ≈ 0.444; the learn button uses half of that.
        float scale = scene.camera.orthographicSize * 2 * Screen.width / Screen.height / 40;
        Assert.Equal(scale, controls.goButton.localScale.x);
        Assert.Equal(scale / 2, controls.learnButton.localScale.x);
        Color grey = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        scene.level.relax();
        Engine.Frame();
        // In relax mode the relax button is white and the learn button grey.
        Assert.Equal(new Color(1, 1, 1, 1), controls.relaxButton.GetComponent<SpriteRenderer>().color);
        Assert.Equal(grey, controls.learnButton.GetComponent<SpriteRenderer>().color);
        scene.run(0.5f);
        // blockB's x scale is 0 in relax mode and √32 ≈ 5.657 after go.
        Assert.Equal(0, controls.blockB.localScale.x);
        scene.level.go();
        scene.run(0.5f);
        Assert.Equal(Mathf.Sqrt(32), controls.blockB.localScale.x, 3);
        controls.playTouchAudio();
        Assert.Single(controls.GetComponent<AudioSource>().played, controls.touchAudio);
        // A touch or click on empty space hits no collider.
        Input.touches = new[] { new Touch { position = new Vector2(Screen.width, Screen.height) } };
        Input.mousePosition = new Vector3(Screen.width, Screen.height, 0);
        // Both casts hit nothing here, and the test checks only that they run without throwing.
        controls.touchCast();
        controls.mouseCast();
    }
}
