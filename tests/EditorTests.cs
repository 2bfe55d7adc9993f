using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scene 1, the map editor.</summary>
public class EditorTests
{
    static string[] Selected() => GlobalSettings.selectedTiles.Select(tile => tile.name).ToArray();

    // Painted tiles come back on their layers after Back and a double click.
    [Fact]
    public void PaintedTilesComeBackWhenTheMapIsOpenedAgain()
    {
        Fresh.Start("new", "create Isle |", "tile Grass", "brush rectangle", "move 0 0", "press", "nature", "tile Tree", "brush dot", "move 5 0", "press",
            "back", "double 1");
        Assert.Equal(1, Player.Scene);
        Assert.Equal(new[] { "-1,-1", "0,-1", "1,-1", "-1,0", "0,0", "1,0", "-1,1", "0,1", "1,1" }, Fresh.Cells(0, "Grass"));
        Assert.Equal(new[] { "5,0" }, Fresh.Cells(1, "Tree"));
        Assert.Equal(("Ground", "Ground", null), (Fresh.TileAt(0, -10, -5, -1), Fresh.TileAt(0, 9, 4, -1), Fresh.TileAt(0, 10, 4, -1)));
    }

    [Fact]
    public void PaletteSelectsTilesAndTheArrowHidesThem()
    {
        Fresh.Start("new", "create Isle |", "tile Grass", "tile Sand", "tile Grass");
        Assert.Equal(new[] { "Sand" }, Selected());
        Assert.Contains("Ground ← Ground Grass Sand* Water\n", Player.Screen());
        Fresh.Act("nature");
        Assert.Equal((0, 1), (Selected().Length, GlobalSettings.DelegateLayerNumber));
        Assert.Contains("Nature ← Tree Bush\n", Player.Screen());
        Fresh.Act("tile Tree", "arrow");
        Assert.Contains("Nature → \n", Player.Screen());
        Fresh.Act("arrow");
        Assert.Contains("Nature ← Tree* Bush\n", Player.Screen());
    }

    // The brush dropdown and the radius choose the shape: a circle and a rhomb of radius 2.
    [Fact]
    public void BrushAndRadiusChooseTheShape()
    {
        Fresh.Start("new", "create Isle |", "tile Grass", "brush circle", "radius 2", "move -5 0", "press", "brush rhomb", "move 5 0", "press", "leave");
        Assert.Equal(new[] { "....,,,........,....", "...,,,,,......,,,...", "...,,,,,.....,,,,,..", "...,,,,,......,,,...", "....,,,........,...." },
            Fresh.Map().Skip(2).Take(5));
    }

    // A line: the first press stores the start, the second paints toward the end along the longer
    // axis, without the end cell; a right press forgets the start.
    [Fact]
    public void LineRunsBetweenTwoPresses()
    {
        Fresh.Start("new", "create Isle |", "tile Grass", "brush line", "move 0 0", "press", "move 4 1", "press");
        Assert.Equal(new[] { "0,0", "1,0", "2,0", "3,0" }, Fresh.Cells(0, "Grass"));
        Fresh.Act("move 0 -2", "press", "rpress", "move 0 -4", "press");
        Assert.Equal(4, Fresh.Cells(0, "Grass").Count);
    }

    // The preview follows the cursor; nothing is painted off the map; nature skips
    // water; water clears layer 1; repainting ground clears a shore tile.
    [Fact]
    public void PaintingFollowsTheMapAndTheWater()
    {
        Fresh.Start("new", "create Isle |", "tile Water", "brush rectangle", "move 9 4");
        Assert.Equal(new[] { "8,3", "9,3", "8,4", "9,4" }, Fresh.Cells(2, "Water"));
        Fresh.Act("press", "nature", "tile Tree", "move 8 3", "press");
        Assert.Equal(new[] { "8,3", "9,3", "8,4", "9,4" }, Fresh.Cells(0, "Water"));
        Assert.Equal(new[] { "7,2", "8,2", "9,2", "7,3", "7,4" }, Fresh.Cells(1, "Tree"));
        Fresh.Act("ground", "tile Water", "brush dot", "move 7 2", "press", "mode water border", "move 6 2", "press");
        Assert.Equal(new[] { "8,2", "9,2", "7,3", "7,4" }, Fresh.Cells(1, "Tree"));
        Assert.Equal(new[] { "6,2" }, Fresh.Cells(1, "Shore6"));
        Fresh.Act("mode paint", "tile Water", "tile Grass", "move 6 2", "press", "leave");
        Assert.Equal((null, "Grass"), (Fresh.TileAt(1, 6, 2, 0), Fresh.TileAt(0, 6, 2, 0)));
        Assert.Empty(Fresh.Cells(2, "Grass"));
    }

    [Fact]
    public void ClearAllEmptiesTheMapAndRefillsTheGround()
    {
        Fresh.Start("new", "create Isle |", "tile Grass", "move 0 0", "press", "nature", "tile Tree", "move 3 3", "press", "clear");
        Assert.Equal((null, null, "Ground"), (Fresh.TileAt(0, 0, 0, 0), Fresh.TileAt(1, 3, 3, 0), Fresh.TileAt(0, 0, 0, -1)));
    }

    [Fact]
    public void CloseSavesTheMap()
    {
        Fresh.Start("new", "create Isle |", "tile Grass", "move 0 0", "press", "close");
        Assert.True(Application.isQuitting);
        Fresh.Restart();
        MyGlobalVariables.MyStruct saved = Assert.Single(Assert.Single(MyGlobalVariables.DataSQL).myList);
        Assert.Equal(("Ground", "Grass", 0, 0), (saved.NameLayer, saved.NameTile, saved.x, saved.y));
    }
}
