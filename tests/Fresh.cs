using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Starts the example as a new run would, then types actions into it.</summary>
static class Fresh
{
    public static void Start(params string[] actions)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Restart(actions);
    }

    /// <summary>A new run in the same data folder.</summary>
    public static void Restart(params string[] actions)
    {
        GameObject.live.Clear(); // the last run's scene, dropped unsaved
        Application.isQuitting = false;
        MyGlobalVariables.DataSQL = new List<MyGlobalVariables.MyClass>();
        MyGlobalVariables.CurrentObject = null;
        GlobalSettings.r = 1;
        GlobalSettings.DelegateBrushNumber = GlobalSettings.DelegateSetTileNumber = GlobalSettings.DelegateLayerNumber = 0;
        GlobalSettings.selectedTiles.Clear();
        Player.Load(0);
        Act(actions);
    }

    public static void Act(params string[] actions)
    {
        foreach (string action in actions) Player.Act(action);
    }

    /// <summary>The rows of the maps list as shown, without their dates.</summary>
    public static string[] Rows() => Player.Screen().Split('\n').TakeWhile(line => line.Length > 0 && char.IsDigit(line[0])).Select(line => line.Split("  ")[0]).ToArray();

    /// <summary>The cells of the map that hold the tile at z 0 on the layer, as "x,y".</summary>
    public static List<string> Cells(int layer, string tile)
    {
        List<string> cells = new List<string>();
        for (int y = -Player.Height / 2; y < Player.Height / 2; y++)
            for (int x = -Player.Width / 2; x < Player.Width / 2; x++)
                if (TileAt(layer, x, y, 0) == tile)
                    cells.Add(x + "," + y);
        return cells;
    }

    public static string TileAt(int layer, int x, int y, int z) => Player.Map.tilemapLayer[layer].GetTile(new Vector3Int(x, y, z))?.name;

    /// <summary>The map as the screen shows it, a line a row from the top.</summary>
    public static string[] Map() => Player.Screen().Split('\n').Skip(2).Take(Player.Height).Select(line => line.Substring(4)).ToArray();
}
