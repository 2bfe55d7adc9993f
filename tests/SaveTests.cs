/*
 * Round-trips one record through ForSave's save file, then checks that a file holding a foreign
 * type makes LoadGame throw and leaves DataSQL as it was. It also checks that LoadGame with no
 * file leaves DataSQL alone. Parallel runs are turned off because the tests share static state
 * such as DataSQL and the data folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;
using Xunit;
using static MyGlobalVariables;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    // Records with their tiles round-trip through the save file; a foreign type is refused;
    // ResetData deletes the file, and with no file LoadGame leaves the list as it is.
    [Fact]
    public void SaveAndLoadRoundTripRecordsAndRefuseForeignTypes()
    {
        // A new temporary folder, so no earlier save file is there.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        MyClass record = new MyClass { id = 3, Favourites = "★", Name = "Isle", Data = "1/2/2026", Description = "d" };
        record.myList.Add(new MyStruct { NameLayer = "Nature", NameTile = "Tree", x = -2, y = 1 });
        DataSQL = new List<MyClass> { record };
        new ForSave().SaveGame();
        // An empty list, so the single record checked below can only have come from the file.
        DataSQL = new List<MyClass>();
        new ForSave().LoadGame();
        MyClass loaded = Assert.Single(DataSQL);
        Assert.Equal(("★", "Isle", "1/2/2026", "d", 3), (loaded.Favourites, loaded.Name, loaded.Data, loaded.Description, loaded.id));
        Assert.Equal(record.myList, loaded.myList);

#pragma warning disable SYSLIB0011 // the only way to write a save file that holds a foreign type
        // Overwrites the save file with a list that holds a string.
        using (FileStream file = File.Create(Application.persistentDataPath + "/MySaveData.dat"))
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(file, new List<object> { "x" });
        Assert.Throws<SerializationException>(() => new ForSave().LoadGame());
        // The failed load kept the same list and the same record object.
        Assert.Same(loaded, Assert.Single(DataSQL));

        new ForSave().ResetData();
        Assert.False(File.Exists(Application.persistentDataPath + "/MySaveData.dat"));
        new ForSave().LoadGame();
        // With the file deleted, loading changes nothing.
        Assert.Same(loaded, Assert.Single(DataSQL));
    }
}
