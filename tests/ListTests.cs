using Xunit;

/// <summary>Scene 0, the saved maps list.</summary>
public class ListTests
{
    [Fact]
    public void CreatedMapsAreListedByName()
    {
        Fresh.Start("new", "create Beta | second", "back", "new", "create Alpha | first", "back");
        string[] rows = Player.Screen().Split('\n');
        Assert.StartsWith("1. ☆ Alpha", rows[0]);
        Assert.StartsWith("2. ☆ Beta", rows[1]);
    }
}
