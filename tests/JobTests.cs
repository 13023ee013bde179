/*
 * Plays the example's levels through Scene.Step on a freshly built scene and checks what the
 * engine then holds: the camera's place and level, object positions found by name, component
 * fields, and the sound names written to Engine.log. Most tests start through Play, so they begin
 * with level 1 ready for play. Where a test must look between frames, it calls Input.Press and
 * Engine.Frame itself, then calls Scene.Step to go on.
 */
using UnityEngine;
using Xunit;

// Each job played from keys on a fresh scene of the example
public class JobTests
{
    /// <summary>
    /// Looked up again on every read, so after Scene.Build it gives the camera of the new scene.
    /// </summary>
    private static CameraControl Camera
    {
        get { return GameObject.Find("Main Camera").GetComponent<CameraControl>(); }
    }

    /// <summary>
    /// The first return shows level 1 from its view at (1, 22, -10); the second resets it for play
    /// with the camera at (1, 12, -10) and play input on. Each key after that is one Step.
    /// </summary>
    private static void Play(params string[] keys)
    {
        Scene.Build();
        Scene.Step("return");
        Scene.Step("return");
        foreach (string key in keys)
        {
            Scene.Step(key);
        }
    }

    /// <summary>
    /// Gives the position in Vector3's text form, such as "(2.0, 1.0, -10.0)", which the tests
    /// compare as strings.
    /// </summary>
    private static string Position(string name)
    {
        return GameObject.Find(name).transform.position.ToString();
    }

    [Fact]
    public void AnyKeyShowsLevel1AndRightAndLeftMoveBetweenLevelViews()
    {
        Scene.Build();
        Scene.Step("up");
        Assert.Equal("(1.0, 22.0, -10.0)", Camera.transform.position.ToString());
        // Right from level 1 moves the view from x 1 to -101.
        Scene.Step("right");
        Assert.Equal(2, Camera.currentLevel);
        Assert.Equal("(-101.0, 22.0, -10.0)", Camera.transform.position.ToString());
        Scene.Step("left");
        Assert.Equal(1, Camera.currentLevel);
        Assert.Equal("(1.0, 22.0, -10.0)", Camera.transform.position.ToString());
        // Left from level 1 goes to level 0, whose view sits at (75, 150, 26).
        Scene.Step("left");
        Assert.Equal(0, Camera.currentLevel);
        Assert.Equal("(75.0, 150.0, 26.0)", Camera.transform.position.ToString());
        // On level 0 these keys leave both the level and the view where they are.
        foreach (string key in new[] { "up", "right", "right", "right", "right" })
        {
            Scene.Step(key);
        }
        Assert.Equal(0, Camera.currentLevel);
        Assert.Equal("(75.0, 150.0, 26.0)", Camera.transform.position.ToString());
    }

    [Fact]
    public void ReturnResetsTheLevelForPlayAndEscapeGivesNavigationBack()
    {
        Scene.Build();
        Scene.Step("return");
        GameObject level = GameObject.Find("Level1");
        Scene.Step("return");
        // The second return puts a new Level1 object in place of the one the first return showed.
        Assert.NotSame(level, GameObject.Find("Level1"));
        Assert.Equal("(1.0, 12.0, -10.0)", Camera.transform.position.ToString());
        Assert.True(Camera.playInputAvailable && !Camera.navInputAvailable);
        level = GameObject.Find("Level1");
        // Escape replaces the level again and hands input back from play to navigation.
        Scene.Step("escape");
        Assert.NotSame(level, GameObject.Find("Level1"));
        Assert.True(Camera.navInputAvailable && !Camera.playInputAvailable);
    }

    [Fact]
    public void AShotFiresALaserOfItsFaceColourAndItsFaceWaitsForReload()
    {
        Play();
        // Only one frame runs here, so the laser and the shot's other effects can be read before
        // later frames change them.
        Input.Press("up");
        Engine.Frame();
        GameObject laser = GameObject.Find("Laser");
        Assert.Equal("(0.0, 0.0, -20.0)", laser.GetComponent<Rigidbody>().velocity.ToString());
        Assert.Equal("Materials/Ammo1", laser.GetComponent<MeshRenderer>().material.name);
        // The fired face Red3 now shows the material named "No Name", and RedLight is turned down
        // to 0.
        Assert.Equal("Materials/No Name", GameObject.Find("Red3").GetComponent<MeshRenderer>().material.name);
        Assert.Equal(0, GameObject.Find("RedLight").GetComponent<Light>().intensity);
        Assert.Contains("sound Laser_Shoot_Sound", Engine.log);
        Scene.Step("");
        // After the Step, the first of the six counters reads 1.
        Assert.Equal("1, 0, 0, 0, 0, 0", GameObject.Find("Player").GetComponent<Movement>().Ammo.ToString());
        Engine.log.Clear();
        // Right after, another up plays no shot sound.
        Scene.Step("up");
        Assert.DoesNotContain("sound Laser_Shoot_Sound", Engine.log);
    }

    [Fact]
    public void TheCubeRollsWhereNothingStandsAndAWallStopsIt()
    {
        // Up is a shot here, not a roll: the Player stays at its start place (2, 1, -10), as the r
        // test also shows.
        Play("up");
        Assert.Equal("(2.0, 1.0, -10.0)", Position("Player"));
        Input.Press("left");
        Engine.Frame();
        // One frame into the roll, play input is off; after the following Step the roll has ended
        // and input is on again.
        Assert.False(Camera.playInputAvailable);
        Scene.Step("");
        Assert.True(Camera.playInputAvailable);
        Assert.Equal("(1.0, 1.0, -10.0)", Position("Player"));
        // Rolling left leaves the faces as the rotateRight row in RulesTests gives them, 1, 3, 4,
        // 6, 5, 2.
        Assert.Equal("1, 3, 4, 6, 5, 2", GameObject.Find("Cube").GetComponent<Rotation>().currentRotation.ToString());
        Assert.Equal("0, 0, 0, 0, 0, 1", GameObject.Find("Player").GetComponent<Movement>().Ammo.ToString());
        // The printed quaternion (0, 0, 0.7, 0.7) is a quarter turn about the z axis.
        Assert.Equal("(0.0, 0.0, 0.7, 0.7)", GameObject.Find("GameObject").transform.rotation.ToString());
        Assert.Contains("sound Thud_Sound", Engine.log);
    }

    [Fact]
    public void ALaserDestroysEnemiesAndItself()
    {
        // Left alone removes Enemy; right then removes StatonaryEnemy and leaves no Laser behind.
        Play("left");
        Assert.Null(GameObject.Find("Enemy"));
        Assert.Contains("sound Enemy_Pop_Sound", Engine.log);
        Scene.Step("right");
        Assert.Null(GameObject.Find("StatonaryEnemy"));
        Assert.Null(GameObject.Find("Laser"));
    }

    [Fact]
    public void AShotAmmoEnemyLeavesAPackThatRefillsEveryFace()
    {
        Play();
        GameObject other = GameObject.Find("AmmoEnemy");
        // The copy, named "AmmoEnemy(Clone)", stays where the original stood, while the original
        // is moved aside to (-6, 1, -15).
        Object.Instantiate(other);
        other.transform.position = new Vector3(-6, 1, -15);
        Scene.Step("up");
        Assert.Null(GameObject.Find("AmmoEnemy(Clone)"));
        Assert.Equal("(2.0, 1.0, -14.0)", Position("AmmoPack"));
        // A fresh Play: up shoots the AmmoEnemy, and after the four downs the pack has been taken
        // and all six counters read 0.
        Play("up", "down", "down", "down", "down");
        Assert.Contains("sound Ammo_Pick_Sound", Engine.log);
        Assert.Equal("0, 0, 0, 0, 0, 0", GameObject.Find("Player").GetComponent<Movement>().Ammo.ToString());
        Assert.Null(GameObject.Find("AmmoPack"));
    }

    [Fact]
    public void ALaserGoesAfter90FramesOrOnAWall()
    {
        // Down leaves no laser once its Step ends.
        Play("down");
        Assert.Null(GameObject.Find("Laser"));
        // After left, left and two empty steps a laser is still there; one more Step removes it.
        Play("left", "left", "", "");
        Assert.NotNull(GameObject.Find("Laser"));
        Scene.Step("");
        Assert.Null(GameObject.Find("Laser"));
    }

    [Fact]
    public void RResetsTheLevelAndTheCounters()
    {
        // After a shot and a roll, r puts Player and Enemy back at their start places and sets
        // every counter to 0.
        Play("up", "left", "r");
        Assert.Equal("(2.0, 1.0, -10.0)", Position("Player"));
        Assert.Equal("(8.0, 1.0, -10.0)", Position("Enemy"));
        Assert.Equal("0, 0, 0, 0, 0, 0", GameObject.Find("Player").GetComponent<Movement>().Ammo.ToString());
    }

    [Fact]
    public void TheFirstMoveWithNoEnemyLeftShowsTheNextLevel()
    {
        // Left and right clear both enemies, as in the laser test; after up the camera still shows
        // level 1.
        Play("left", "right", "up");
        Assert.Equal(1, Camera.currentLevel);
        // The down move then switches to level 2 and its view at (-101, 22, -10).
        Scene.Step("down");
        Assert.Equal(2, Camera.currentLevel);
        Assert.Equal("(-101.0, 22.0, -10.0)", Camera.transform.position.ToString());
    }

    [Fact]
    public void EveryMoveStepsTheEnemiesTowardThePlayerUntilOneReachesIt()
    {
        // One right steps Enemy from x 8 to 7, and AmmoEnemy ends at (2, 1, -14).
        Play("right");
        Assert.Equal("(7.0, 1.0, -10.0)", Position("Enemy"));
        Assert.Equal("(2.0, 1.0, -14.0)", Position("AmmoEnemy"));
        // Two more moves, and the Player object is gone.
        Scene.Step("right");
        Scene.Step("right");
        Assert.Null(GameObject.Find("Player"));
    }
}
