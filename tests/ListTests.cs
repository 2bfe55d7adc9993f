/*
 * Drives the saved-maps scene through text commands and checks the shared globals (DataSQL,
 * CurrentObject), the rendered screen and the save file. Each test begins with Fresh.Start and a
 * command sequence, may send more with Fresh.Act, and reads list rows through Fresh.Rows.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static MyGlobalVariables;

/// <summary>Scene 0, the saved maps list.</summary>
public class ListTests
{
    [Fact]
    public void NewMapIsSavedAndOpened()
    {
        Fresh.Start("new");
        Assert.Contains("new map:", Player.Screen());
        Fresh.Act("create Isle | a map");
        Assert.Equal(1, Player.Scene);
        MyClass record = Assert.Single(DataSQL);
        // A first map gets id 0 and an empty star, and its Data holds today's date as M/d/yyyy.
        Assert.Equal((0, "☆", "Isle", "a map", DateTime.Now.ToString("M/d/yyyy")), (record.id, record.Favourites, record.Name, record.Description, record.Data));
        Assert.True(File.Exists(Application.persistentDataPath + "/MySaveData.dat"));
    }

    [Fact]
    public void CreatedMapsAreListedByName()
    {
        Fresh.Start("new", "create Beta | second", "back", "new", "create Alpha | first", "back");
        // Rows are ordered by name, not creation: Beta was made first yet lists second.
        Assert.Equal(new[] { "1. ☆ Alpha", "2. ☆ Beta" }, Fresh.Rows());
    }

    // A star puts the map first and back; Close saves and quits; the next run lists the file.
    [Fact]
    public void FavouritesComeFirstAndTheListIsKept()
    {
        Fresh.Start("new", "create Beta |", "back", "new", "create Alpha |", "back", "star 2");
        Assert.Equal(new[] { "1. ★ Beta", "2. ☆ Alpha" }, Fresh.Rows());
        // After the reorder, row 1 is Beta, so this unstars Beta and Alpha returns to the top.
        Fresh.Act("star 1");
        Assert.Equal(new[] { "1. ☆ Alpha", "2. ☆ Beta" }, Fresh.Rows());
        Fresh.Act("star 2", "close");
        Assert.True(Application.isQuitting);
        // Restart reads back what close wrote, so the star from the last "star 2" on Beta must
        // survive.
        Fresh.Restart();
        Assert.Equal(new[] { "1. ★ Beta", "2. ☆ Alpha" }, Fresh.Rows());
    }

    [Fact]
    public void ClickShowsTheMap()
    {
        Fresh.Start("new", "create Isle | a map", "back", "click 1");
        Assert.Contains("name: Isle | description: a map", Player.Screen());
        // Same, not Equal: CurrentObject must be the list element itself.
        Assert.Same(DataSQL[0], CurrentObject);
    }

    [Fact]
    public void EditWritesNameAndDescriptionBack()
    {
        Fresh.Start("new", "create Isle | old", "back", "right 1");
        Assert.Contains("context menu", Player.Screen());
        Fresh.Act("edit");
        Assert.Contains("editing: Isle | old", Player.Screen());
        Fresh.Act("save Reef | new");
        Assert.Equal(("Reef", "new"), (DataSQL[0].Name, DataSQL[0].Description));
        Assert.Equal(new[] { "1. ☆ Reef" }, Fresh.Rows());
        Assert.Contains("name: Reef | description: new", Player.Screen());
    }

    // Delete removes by id; a new map then gets one more than the largest id, not the count.
    [Fact]
    public void DeleteRemovesTheMap()
    {
        Fresh.Start("new", "create Beta |", "back", "new", "create Alpha |", "back", "right 2", "delete");
        Assert.Equal(new[] { "Alpha" }, DataSQL.Select(record => record.Name));
        Assert.Equal(new[] { "1. ☆ Alpha" }, Fresh.Rows());
        // Deleting the shown map leaves the details pane with empty fields.
        Assert.Contains("name:  | description: \n", Player.Screen());
        Fresh.Act("new", "create Gamma |");
        // Beta got id 0 and Alpha id 1; with one map left, Gamma still gets 2.
        Assert.Equal(2, CurrentObject.id);
    }
}
