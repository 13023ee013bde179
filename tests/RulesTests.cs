/*
 * Checks two rules on components made with new, outside any scene: the four roll tables of
 * Rotation, and Movement's reload of the ammo counters.
 */
using UnityEngine;
using Xunit;

// The scene is one for the whole engine, so the tests take their turns
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RulesTests
{
    /// <summary>
    /// Each row names a table, its opposite and the faces after the first roll; for rotateUp the
    /// six slots read 6, 2, 1, 4, 3, 5.
    /// </summary>
    [Theory]
    [InlineData("rotateUp", "rotateDown", "6, 2, 1, 4, 3, 5")]
    [InlineData("rotateDown", "rotateUp", "3, 2, 5, 4, 6, 1")]
    [InlineData("rotateRight", "rotateLeft", "1, 3, 4, 6, 5, 2")]
    [InlineData("rotateLeft", "rotateRight", "1, 6, 2, 3, 5, 4")]
    public void ARollMovesTheFacesAsItsTableSaysAndTheOppositeRollGivesThemBack(string roll, string opposite, string faces)
    {
        Rotation rotation = new Rotation();
        UnityScript.Lang.Array start = new UnityScript.Lang.Array(new object[] { 1, 2, 3, 4, 5, 6 });
        // The table is read by reflection from the public field whose name the row gives.
        UnityScript.Lang.Array rolled = rotation.VectorMultiplication(start, (UnityScript.Lang.Array) typeof(Rotation).GetField(roll).GetValue(rotation));
        Assert.Equal(faces, rolled.ToString());
        // Rolling back with the opposite table must restore 1, 2, 3, 4, 5, 6 exactly.
        Assert.Equal("1, 2, 3, 4, 5, 6", rotation.VectorMultiplication(rolled, (UnityScript.Lang.Array) typeof(Rotation).GetField(opposite).GetValue(rotation)).ToString());
    }

    [Fact]
    public void ReloadCountsCountersAbove0DownOneAndLeaves0()
    {
        Engine.Reset();
        Movement movement = new Movement();
        // Counters above 0 drop by one and the zeros stay, so 2, 0, 1, 0, 0, 3 becomes 1, 0, 0, 0,
        // 0, 2.
        movement.Ammo = new UnityScript.Lang.Array(new object[] { 2, 0, 1, 0, 0, 3 });
        movement.Reload();
        Assert.Equal("1, 0, 0, 0, 0, 2", movement.Ammo.ToString());
    }
}
