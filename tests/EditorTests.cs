using Xunit;

/// <summary>Scene 1, the map editor.</summary>
public class EditorTests
{
    [Fact]
    public void PaintedTilesComeBackWhenTheMapIsOpenedAgain()
    {
        Fresh.Start("new", "create Isle |", "tile Grass", "brush rectangle", "move 0 0", "press", "back", "double 1");
        Assert.Equal(1, Player.Scene);
        Assert.Equal(new[] { "-1,-1", "0,-1", "1,-1", "-1,0", "0,0", "1,0", "-1,1", "0,1", "1,1" }, Fresh.Cells(0, "Grass"));
    }
}
