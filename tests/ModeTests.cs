using System.Linq;
using Xunit;

/// <summary>The set-tile modes.</summary>
public class ModeTests
{
    // Clear and water border need no selection; water only to the left gives GlifTile[5].
    [Fact]
    public void ClearAndWaterBorderWorkWithNoTileSelected()
    {
        Fresh.Start("new", "create Isle |", "tile Water", "move 0 0", "press", "tile Water", "tile Grass", "move 3 0", "press",
            "ground", "mode clear", "move 3 0", "press", "mode water border", "move 1 0", "press");
        Assert.Empty(Fresh.Cells(0, "Grass"));
        Assert.Equal(new[] { "1,0" }, Fresh.Cells(1, "Shore5"));
    }

    // Town mode's swap of selection and brush ends with its frame.
    [Fact]
    public void PaintingAfterTownModePaintsTheSelectedTiles()
    {
        Fresh.Start("new", "create Isle |", "tile Grass", "brush rectangle", "mode town", "move 0 0", "move 1 0", "move 0 0", "press",
            "mode paint", "move -6 0", "press");
        Assert.Equal(new[] { "0,0" }, Fresh.Cells(0, "Town0"));
        Assert.Equal(9, Fresh.Cells(0, "Grass").Count);
        Assert.Equal(new[] { "Grass" }, GlobalSettings.selectedTiles.Select(tile => tile.name));
    }

    // Water above and below fits no shore pattern: the cell becomes water.
    [Fact]
    public void WaterBorderBetweenWatersMakesWater()
    {
        Fresh.Start("new", "create Isle |", "tile Water", "move 0 1", "press", "move 0 -1", "press", "mode water border", "move 0 0", "press");
        Assert.Equal(new[] { "0,-1", "0,0", "0,1" }, Fresh.Cells(0, "Water"));
    }

    // A 2×2 block anchored at its top-left; none where it would leave the map.
    [Fact]
    public void TownIsATwoByTwoBlockInsideTheMap()
    {
        Fresh.Start("new", "create Isle |", "nature", "mode town", "move 0 0", "press", "move 9 0", "press");
        Assert.Equal(new[] { "0,-1", "1,-1", "0,0", "1,0" }, new[] { "Town2", "Town3", "Town0", "Town1" }.SelectMany(tile => Fresh.Cells(1, tile)));
    }
}
