using System.Linq;
using Xunit;

/// <summary>The set-tile modes (issue 4's faults).</summary>
public class ModeTests
{
    [Fact]
    public void ClearAndWaterBorderWorkWithNoTileSelected()
    {
        Fresh.Start("new", "create Isle |", "tile Water", "move 0 0", "press", "tile Water", "tile Grass", "move 3 0", "press",
            "ground", "mode clear", "move 3 0", "press", "mode water border", "move 1 0", "press");
        Assert.Empty(Fresh.Cells(0, "Grass"));
        Assert.Equal(new[] { "1,0" }, Fresh.Cells(1, "Shore5"));
    }

    [Fact]
    public void PaintingAfterTownModePaintsTheSelectedTiles()
    {
        Fresh.Start("new", "create Isle |", "tile Grass", "brush rectangle", "mode town", "move 0 0", "move 1 0", "move 0 0", "press",
            "mode paint", "move -6 0", "press");
        Assert.Equal(new[] { "0,0" }, Fresh.Cells(0, "Town0"));
        Assert.Equal(9, Fresh.Cells(0, "Grass").Count);
        Assert.Equal(new[] { "Grass" }, GlobalSettings.selectedTiles.Select(tile => tile.name));
    }
}
