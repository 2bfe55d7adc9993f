using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>Starts the example as a new run would, then types actions into it.</summary>
static class Fresh
{
    public static void Start(params string[] actions)
    {
        GameObject.live.Clear(); // the last test's scene, dropped unsaved
        Application.isQuitting = false;
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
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

    /// <summary>The cells of the map that hold the tile at z 0 on the layer, as "x,y".</summary>
    public static List<string> Cells(int layer, string tile)
    {
        List<string> cells = new List<string>();
        for (int y = -Player.Height / 2; y < Player.Height / 2; y++)
            for (int x = -Player.Width / 2; x < Player.Width / 2; x++)
                if (Player.Map.tilemapLayer[layer].GetTile(new Vector3Int(x, y, 0)) is TileBase found && found.name == tile)
                    cells.Add(x + "," + y);
        return cells;
    }
}
