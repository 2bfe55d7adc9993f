/*
 * Holds editor state shared by the panel controls and AddTile: brush radius, brush, set-tile and
 * layer indices, and the selected tiles.
 */
using System.Collections.Generic;
using UnityEngine.Tilemaps;

public static class GlobalSettings  
{
    public static int r = 1;

    public static int CountTile = 100;

    public static int DelegateBrushNumber = 0;
    public static int DelegateSetTileNumber = 0;
    public static int DelegateLayerNumber = 0;
  
    /// <summary>
    /// Tiles that MySetTile picks from at random; Preview uses only the first one.
    /// </summary>
    public static List<Tile> selectedTiles = new List<Tile>();

    
}
