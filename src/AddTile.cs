/*
 * Paints a tile map under the mouse using three tilemaps: ground, nature and a preview layer that
 * is cleared every frame. Each frame Update turns the cursor into a cell and Preview draws the
 * current brush on the preview layer. While the left button is held, the brush also runs for real.
 * A brush picks cells from its shape and radius and hands each one to the set-tile routine chosen
 * in GlobalSettings, which decides what lands on which layer. Every choice is read from
 * GlobalSettings statics, which Preview and Update overwrite for a moment and then restore. The
 * map is restored from MyGlobalVariables at start and written back when the component is
 * destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;

public class AddTile : MonoBehaviour
{
    /// <summary>
    /// Brush signature takes the centre cell X, Y and the radius R; brushes that ignore R still
    /// take it, so all six fit one table.
    /// </summary>
    delegate void MyDelegateBrush(int X, int Y, int R);

    /// <summary>
    /// Indexed by GlobalSettings.DelegateBrushNumber; Start fills slots 0 to 5.
    /// </summary>
    private MyDelegateBrush[] myDelegateBrush = new MyDelegateBrush[6];

    delegate void MyDelegateSetTile(Vector3Int vector3);

    /// <summary>
    /// Indexed by GlobalSettings.DelegateSetTileNumber; each entry handles one cell, and every
    /// brush except MyTownBrush sends its cells through the current entry.
    /// </summary>
    private MyDelegateSetTile[] myDelegateSetTile = new MyDelegateSetTile[4];

    /// <summary>
    /// Index 0 is the ground layer, 1 the nature layer and 2 the preview layer.
    /// </summary>
    public Tilemap[] tilemapLayer;
    public Tile firstTile;

    /// <summary>
    /// Set by OnMouseEnter and cleared by OnMouseExit; Update draws nothing while it is false.
    /// </summary>
    public bool enter = false;

    /// <summary>
    /// Any of these on the ground layer counts as water; MySetTileWaterBorder places WaterTile[0]
    /// when it floods a cell.
    /// </summary>
    public Tile[] WaterTile;
    /// <summary>
    /// MySetTileWaterBorder indexes entries 0 to 11, so at least twelve are needed.
    /// </summary>
    public Tile[] GlifTile;
    /// <summary>
    /// MyTown places entries 0 to 3 as a 2x2 block, so at least four are needed.
    /// </summary>
    public Tile[] TownTile;


    /// <summary>
    /// These two hold the user's selection and brush index while town mode has swapped them out for
    /// one frame.
    /// </summary>
    private List<Tile> MemoryTile = new List<Tile>();
    private int MemoryBrush;
    // One generator for all cells, so cells painted in the same tick still vary.
    private System.Random rnd = new System.Random();
    /// <summary>
    /// Map size in cells; each axis spans -W/2 to W/2 - 1, so a width of 100 gives x from -50 to
    /// 49, and 101 gives the same range.
    /// </summary>
    int WidthMapSizeX;
    int WidthMapSizeY;
    void Start()
    {
        myDelegateBrush[0] = Dot;
        myDelegateBrush[1] = BrushLine;
        myDelegateBrush[2] = CircleBresenham;
        myDelegateBrush[3] = Rectangle;
        myDelegateBrush[4] = Rhomb;
        myDelegateBrush[5] = MyTownBrush;

        myDelegateSetTile[0] = MySetTile;
        myDelegateSetTile[1] = MyClear;
        myDelegateSetTile[2] = MySetTileWaterBorder;
        myDelegateSetTile[3] = MyTown;

        // The cell count is the parent RectTransform's size divided by 0.16, then by the integer
        // part of its scale.
        WidthMapSizeX = (int)(GetComponentInParent<RectTransform>().sizeDelta.x / 0.16) /  (int)GetComponentInParent<RectTransform>().transform.localScale.x;
        WidthMapSizeY = (int)(GetComponentInParent<RectTransform>().sizeDelta.y / 0.16) / (int)GetComponentInParent<RectTransform>().transform.localScale.y;
        // SetMap needs the sizes computed above and must run before OnLoad, so loaded cells are
        // drawn over the freshly filled base.
        SetMap();
        OnLoad();
    }
    /// <summary>
    /// Rebuilds the save list from scratch; only cells inside the map bounds on the ground and
    /// nature layers are stored, not the preview.
    /// </summary>
    public void OnSave()
    {
        MyGlobalVariables.CurrentObject.myList = new List<MyGlobalVariables.MyStruct>();


        foreach (Tilemap tilemap in tilemapLayer.Take(2))
        {
            for (int x = -WidthMapSizeX/2; x < WidthMapSizeX / 2; x++)
            {
                for (int y = -WidthMapSizeY / 2; y < WidthMapSizeY / 2; y++)
                {
                    // Only z 0 is read, the plane the brushes paint; the base fill that SetMap
                    // puts at z -1 is not stored.
                    Vector3Int localPlace = new Vector3Int(x, y, 0);
                    TileBase tileBase = tilemap.GetTile(localPlace);
                    if (tileBase != null)
                    {
                        MyGlobalVariables.MyStruct MyStruct = new MyGlobalVariables.MyStruct();
                        // Layer and tile are stored by name, and OnLoad matches them back by name,
                        // so a renamed asset or tilemap leaves its entries unrestored.
                        MyStruct.NameLayer = tilemap.name;
                        MyStruct.NameTile = tileBase.name;

                        MyStruct.x = localPlace.x;
                        MyStruct.y = localPlace.y;
                        MyStruct.z = localPlace.z;
                        MyGlobalVariables.CurrentObject.myList.Add(MyStruct);
                    }
                }
            }
        }
        ForSave forSave = new ForSave();
        forSave.SaveGame();
    }
    public void OnLoad()
    {
        // Loads every Tile under Resources once, then compares each saved entry with all of them
        // by name. If several tiles share a name, each is set in turn and the last one wins; an
        // entry with no match is skipped.
        Tile[] tiles = Resources.LoadAll("",typeof(Tile)).Cast<Tile>().ToArray();
        foreach (MyGlobalVariables.MyStruct item in MyGlobalVariables.CurrentObject.myList)
        {
            // Entries whose layer name equals the ground tilemap's name go to layer 0; every other
            // entry goes to layer 1.
            if (item.NameLayer == tilemapLayer[0].name)
            {
                foreach (Tile tile in tiles)
                {
                    if (tile.name == item.NameTile)
                    {
                        tilemapLayer[0].SetTile(new Vector3Int(item.x, item.y, item.z), tile);
                    }
                }
            }
            else
            {
                foreach (Tile tile in tiles)
                {
                    if (tile.name == item.NameTile)
                    {
                        tilemapLayer[1].SetTile(new Vector3Int(item.x, item.y, item.z), tile);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Saves whenever the component is destroyed, which includes a scene change such as Panel.Back.
    /// </summary>
    public void OnDestroy()
    {
        OnSave();
    }

    /// <summary>
    /// Fills every in-map cell of the ground layer at z -1 with firstTile and clears the nature
    /// layer at the same z; Panel.CleatAll calls it to rebuild the base after wiping.
    /// </summary>
    public void SetMap()
    {
        for (int x = -WidthMapSizeX / 2; x < WidthMapSizeX / 2; x++)
            for (int y = -WidthMapSizeY / 2; y < WidthMapSizeY / 2; y++)
            {
                
                Vector3Int localPlace = new Vector3Int(x, y, -1);
                tilemapLayer[0].SetTile(localPlace, firstTile);
                tilemapLayer[1].SetTile(localPlace, null);            
            }

    }

    /// <summary>
    /// Fills a square of side 2R+1 around the centre; R 1 gives a 3 by 3 block of nine cells.
    /// </summary>
    private void Rectangle(int X1, int Y1, int R)
    {
        for (int x = X1 - R; x <= X1 + R; x++)
        {
            for (int y = Y1 - R; y <= Y1 + R; y++)
            {
                myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(x, y, 0));
            }
        }
    }

    /// <summary>
    /// Builds a diamond from column pairs that grow towards the centre. For R 1, i 0 paints
    /// (X1-1,Y1) and (X1+1,Y1), and i 1 paints column X1 from Y1-1 to Y1+1, five cells in all.
    /// </summary>
    private void Rhomb(int X1, int Y1, int R)
    {
        for (int i = 0; i <= R; i++)
        {
            // Line leaves out yUp, hence the +1, so each column spans Y1-i to Y1+i; at i = R both
            // calls paint column X1.
            Line(X1 - R + i, Y1 + i + 1, Y1 - i);
            Line(X1 + R - i, Y1 + i + 1, Y1 - i);
        }
    }
    /// <summary>
    /// Ignores the set-tile mode and the radius and always places a town at the cell.
    /// </summary>
    private void MyTownBrush(int X1, int Y1, int R)
    {
        MyTown(new Vector3Int(X1, Y1));
    }
    private void Dot(int X1, int Y1, int R)
    {
        myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(X1, Y1, 0));

    }

    /// <summary>
    /// State for BrushLine: kolLine 0 means no start point is stored, and 1 means xForLine and
    /// yForLine hold the start.
    /// </summary>
    private int kolLine;
    private int xForLine;
    private int yForLine;

    /// <summary>
    /// Draws an axis-aligned segment between two left clicks along the axis with the larger
    /// difference; the end cell is not painted and the cursor's other coordinate is ignored. For
    /// start (2,5) and click (6,7), dx 4 beats dy 2, so (2,5) to (5,5) are painted. Ties take the
    /// vertical branch, and equal points paint nothing.
    /// </summary>
    private void BrushLine(int X1, int Y1, int R)
    {
        // A right click drops a pending start point.
        if (Input.GetMouseButtonDown(1))
        {
            kolLine = 0;
        }
        // Layer 2 means Preview is calling: it shows the cursor cell before a start is set and the
        // pending segment after, without changing kolLine.
        if (GlobalSettings.DelegateLayerNumber == 2)
        {
            if (kolLine == 0)
            {
                myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(X1, Y1, 0));
                return;
            }
            if (Math.Abs(xForLine - X1) > Math.Abs(yForLine - Y1))
            {
                if (xForLine - X1 > 0)
                {
                    for (int i = 0; i < Math.Abs(xForLine - X1); i++)
                    {
                        myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(xForLine - i, yForLine, 0));
                    }
                    return;
                }
                for (int i = 0; i < Math.Abs(xForLine - X1); i++)
                {
                    myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(xForLine + i, yForLine, 0));
                }
                return;
            }
            if (yForLine - Y1 > 0)
            {
                for (int i = 0; i < Math.Abs(yForLine - Y1); i++)
                {
                    myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(xForLine, yForLine - i, 0));
                }
                return;
            }
            for (int i = 0; i < Math.Abs(yForLine - Y1); i++)
            {
                myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(xForLine, yForLine + i, 0));
            }

            return;
        }
        else
        {
            if (kolLine == 0)
            {
                // Update calls the brush every frame the button is held, so GetMouseButtonDown
                // limits each click to one start or one finish.
                if (Input.GetMouseButtonDown(0))
                {
                    xForLine = X1;
                    yForLine = Y1;
                    kolLine = 1;
                    return;

                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    if (Math.Abs(xForLine - X1) > Math.Abs(yForLine - Y1))
                    {
                        if (xForLine - X1 > 0)
                        {
                            for (int i = 0; i < Math.Abs(xForLine - X1); i++)
                            {
                                myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(xForLine - i, yForLine, 0));
                            }
                        }
                        else
                        {

                            for (int i = 0; i < Math.Abs(xForLine - X1); i++)
                            {
                                myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(xForLine + i, yForLine, 0));
                            }
                        }
                    }
                    else
                    {
                        if (yForLine - Y1 > 0)
                        {
                            for (int i = 0; i < Math.Abs(yForLine - Y1); i++)
                            {
                                myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(xForLine, yForLine - i, 0));
                            }
                        }
                        else
                        {
                            for (int i = 0; i < Math.Abs(yForLine - Y1); i++)
                            {
                                myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(xForLine, yForLine + i, 0));
                            }
                        }
                    }
                    // Reset so the next click begins a new segment.
                    kolLine = 0;

                }
            }
        }
    }




    /// <summary>
    /// Fills a disc by walking a quarter circle from (R,0) until x drops below 0, using delta to
    /// steer. At each step it fills mirrored vertical spans at columns ±x between the centre row
    /// and ±y. With R 1, delta starts at 0 and takes the diagonal step, which gives the centre plus
    /// its four neighbours. With R 0, only the centre is painted.
    /// </summary>
    private void CircleBresenham(int X1, int Y1, int R)
    {
        int x = R;
        int y = 0;
        int delta = 2 * (1 - R);
        int error = 0;
        while (x >= 0)
        {
            myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(X1 + x, Y1 + y + error, 0));
            // Line stops short of yUp, so the spans reach one cell short of +y; the single cells
            // painted around them supply the edge rows.
            Line(X1 + x, Y1 + y, Y1);
            Line(X1 + x, Y1, Y1 - y);
            Line(X1 - x, Y1 + y, Y1);
            Line(X1 - x, Y1, Y1 - y);
            myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(X1 + x, Y1 - y - error, 0));
            myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(X1 - x, Y1 + y + error, 0));
            myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(X1 - x, Y1 - y - error, 0));
            myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(X1 + x, Y1 + y + error, 0));
            myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(X1 + x, Y1 - y - error, 0));
            myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(X1 - x, Y1 + y + error, 0));
            myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(X1 - x, Y1 - y - error, 0));

            // Depending on the sign and size of delta, the walk moves only up, only inward, or
            // diagonally.
            if (delta < 0 && 2 * delta + 2 * x - 1 <= 0)
            {
                y = y + 1;
                delta = delta + 2 * y + 1;
                continue;
            }
            if (delta > 0 && 2 * delta - 2 * y - 1 >= 0)
            {
                x = x - 1;
                delta = delta - 2 * x + 1;
                continue;
            }
            x = x - 1;
            y = y + 1;
            delta = delta - x - x + y + y + 2;
        }
    }
    /// <summary>
    /// Paints column x from yDown through yUp - 1, and nothing when yUp is not above yDown.
    /// </summary>
    private void Line(int x, int yUp, int yDown)
    {
        for (int i = yDown; i < yUp; i++)
        {
            myDelegateSetTile[GlobalSettings.DelegateSetTileNumber](new Vector3Int(x, i, 0));
        }
    }
   

    /// <summary>
    /// Returns true when the cell is outside the map. Callers skip on true.
    /// </summary>
    private bool TileOutsideMap(Vector3Int vector3)
    {
        // Bounds are half-open, matching the loops in SetMap and OnSave.
        if(vector3.x < -WidthMapSizeX / 2 || vector3.x >= WidthMapSizeX / 2 || vector3.y < -WidthMapSizeY / 2 || vector3.y >= WidthMapSizeY / 2)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Paints one cell with a random selected tile. The selection must not be empty; Update and
    /// Preview check this before the brush runs in plain mode.
    /// </summary>
    private void MySetTile(Vector3Int vector3)
    {
        if (TileOutsideMap(vector3)) return;
        // On the nature layer, cells with water on the ground or a GlifTile on the nature layer
        // are left alone; the preview layer skips both this check and the one below.
        if (GlobalSettings.DelegateLayerNumber == 1)
        {
            for (int i = 0; i < WaterTile.Length; i++)
            {
                if (tilemapLayer[0].GetTile(vector3) == WaterTile[i])
                {
                    return;
                }
            }
            for (int i = 0; i < GlifTile.Length; i++)
            {
                if (tilemapLayer[1].GetTile(vector3) == GlifTile[i])
                {
                    return;
                }
            }
        }
        // Painting ground removes any GlifTile on the nature layer at the cell.
        if (GlobalSettings.DelegateLayerNumber == 0)
        {
            for (int i = 0; i < GlifTile.Length; i++)
            {
                if (tilemapLayer[1].GetTile(vector3) == GlifTile[i])
                {
                    tilemapLayer[1].SetTile(vector3, null);
                }
            }
        }
        Tile tile = GlobalSettings.selectedTiles[rnd.Next(0, GlobalSettings.selectedTiles.Count)];
        // A water tile placed on the ground also empties the nature layer there.
        if (GlobalSettings.DelegateLayerNumber == 0)
        {

            for (int i = 0; i < WaterTile.Length; i++)
            {
                if (tile == WaterTile[i])
                {
                    tilemapLayer[1].SetTile(vector3, null);
                }
            }

        }

        // A cell that already holds one of the selected tiles keeps it, so dragging over painted
        // cells does not reshuffle the random picks.
        for (int i = 0; i < GlobalSettings.selectedTiles.Count; i++)
        {
            if (tilemapLayer[GlobalSettings.DelegateLayerNumber].GetTile(vector3) == GlobalSettings.selectedTiles[i])
            {
                tilemapLayer[GlobalSettings.DelegateLayerNumber].SetTile(vector3, GlobalSettings.selectedTiles[i]);
                return;
            }
        }


        tilemapLayer[GlobalSettings.DelegateLayerNumber].SetTile(vector3, tile);
    }



    /// <summary>
    /// True when the ground tile at the cell is one of WaterTile; an empty cell gives false.
    /// </summary>
    private bool TileWater(Vector3Int vector3)
    {
        for (int i = 0; i < WaterTile.Length; i++)
        {
            if (tilemapLayer[0].GetTile(vector3) == WaterTile[i])
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Chooses an edge tile for a dry cell from which of its eight neighbours are water and places
    /// it on the nature layer; cells that are already water stay as they are.
    /// </summary>
    private void MySetTileWaterBorder(Vector3Int vector3)
    {
        if (TileOutsideMap(vector3)) return;
        for (int i = 0; i < WaterTile.Length; i++)
        {
            if (tilemapLayer[0].GetTile(vector3) == WaterTile[i])
            {
                return;
            }
        }
        for (int i = 0; i < GlifTile.Length; i++)
        {
            if (tilemapLayer[1].GetTile(vector3) == GlifTile[i])

            {
                tilemapLayer[1].SetTile(vector3, null);
            }
        }

        // Layout: 0 1 2 is the row above, 3 4 5 the cell's own row, 6 7 8 the row below. Matrix[4]
        // is always false, because water cells returned earlier.
        bool[] Matrix = new bool[9];
        Matrix[0] = TileWater(new Vector3Int(vector3.x - 1, vector3.y + 1, vector3.z));
        Matrix[1] = TileWater(new Vector3Int(vector3.x, vector3.y + 1, vector3.z));
        Matrix[2] = TileWater(new Vector3Int(vector3.x + 1, vector3.y + 1, vector3.z));

        Matrix[3] = TileWater(new Vector3Int(vector3.x - 1, vector3.y, vector3.z));
        Matrix[4] = TileWater(new Vector3Int(vector3.x, vector3.y, vector3.z));
        Matrix[5] = TileWater(new Vector3Int(vector3.x + 1, vector3.y, vector3.z));

        Matrix[6] = TileWater(new Vector3Int(vector3.x - 1, vector3.y - 1, vector3.z));
        Matrix[7] = TileWater(new Vector3Int(vector3.x, vector3.y - 1, vector3.z));
        Matrix[8] = TileWater(new Vector3Int(vector3.x + 1, vector3.y - 1, vector3.z));


        // Patterns are tried in order and the first match wins, so reordering changes the result
        // wherever patterns overlap. With water only above, this one fails on Matrix[3] and the
        // next one gives GlifTile[1].
        if (Matrix[3] && Matrix[1] && !Matrix[5] && !Matrix[7] && !Matrix[8])
        {
            tilemapLayer[1].SetTile(vector3, GlifTile[0]);
            return;
        }
        if (Matrix[1] && !Matrix[8] && !Matrix[6] && !Matrix[3] && !Matrix[5] && !Matrix[7])
        {
            tilemapLayer[1].SetTile(vector3, GlifTile[1]);
            return;
        }
        if (Matrix[1] && Matrix[5] && !Matrix[3] && !Matrix[7] && !Matrix[6])
        {
            tilemapLayer[1].SetTile(vector3, GlifTile[2]);
            return;
        }
        if (Matrix[0] && !Matrix[1] && !Matrix[3] && !Matrix[7] && !Matrix[8] && !Matrix[5])
        {
            tilemapLayer[1].SetTile(vector3, GlifTile[3]);
            return;
        }
        if (Matrix[2] && !Matrix[1] && !Matrix[5] && !Matrix[3] && !Matrix[6] && !Matrix[7])
        {
            tilemapLayer[1].SetTile(vector3, GlifTile[4]);
            return;
        }
        if (Matrix[3] && !Matrix[1] && !Matrix[2] && !Matrix[5] && !Matrix[8] && !Matrix[7])
        {
            tilemapLayer[1].SetTile(vector3, GlifTile[5]);
            return;
        }
        if (Matrix[5] && !Matrix[1] && !Matrix[7] && !Matrix[0] && !Matrix[3] && !Matrix[6])
        {
            tilemapLayer[1].SetTile(vector3, GlifTile[6]);
            return;
        }
        if (Matrix[6] && !Matrix[3] && !Matrix[7] && !Matrix[2])
        {
            tilemapLayer[1].SetTile(vector3, GlifTile[7]);
            return;
        }
        if (Matrix[8] && !Matrix[5] && !Matrix[7] && !Matrix[0])
        {
            tilemapLayer[1].SetTile(vector3, GlifTile[8]);
            return;
        }
        if (Matrix[3] && Matrix[7] && !Matrix[5] && !Matrix[1])
        {
            tilemapLayer[1].SetTile(vector3, GlifTile[9]);
            return;
        }
        if (Matrix[7] && !Matrix[5] && !Matrix[3] && !Matrix[1] && !Matrix[0] && !Matrix[2])
        {
            tilemapLayer[1].SetTile(vector3, GlifTile[10]);
            return;
        }
        if (Matrix[5] && Matrix[7] && !Matrix[1] && !Matrix[3])
        {
            tilemapLayer[1].SetTile(vector3, GlifTile[11]);
            return;
        }
        // Water is nearby but no pattern fits, so the cell itself becomes water and loses its
        // nature tile.
        if (Matrix[0] || Matrix[1] || Matrix[2] || Matrix[3] || Matrix[5] || Matrix[6] || Matrix[7] || Matrix[8])
        {
            tilemapLayer[1].SetTile(vector3, null);
            tilemapLayer[0].SetTile(vector3, WaterTile[0]);
            return;
        }
        // With no water around, the ground tile is set to itself and the cell stays as it was.
        tilemapLayer[0].SetTile(vector3, tilemapLayer[0].GetTile(vector3));
    }
    /// <summary>
    /// Places a 2x2 town: TownTile 0 at the cell, 1 to its right, 2 below it and 3 below right. If
    /// any of the four cells falls outside the map, nothing is placed.
    /// </summary>
    private void MyTown(Vector3Int vector3)
    {
        if (TileOutsideMap(vector3)) return;
        if (TileOutsideMap(new Vector3Int(vector3.x+1,vector3.y))) return;
        if (TileOutsideMap(new Vector3Int(vector3.x, vector3.y - 1))) return;
        if (TileOutsideMap(new Vector3Int (vector3.x + 1, vector3.y - 1))) return;
        // On the nature and preview layers it paints on every call, so holding the button
        // repaints; on the ground layer it paints only in the frame the left button goes down.
        if (GlobalSettings.DelegateLayerNumber == 2 || GlobalSettings.DelegateLayerNumber == 1)
        {
            tilemapLayer[GlobalSettings.DelegateLayerNumber].SetTile(vector3, TownTile[0]);
            tilemapLayer[GlobalSettings.DelegateLayerNumber].SetTile(new Vector3Int(vector3.x + 1, vector3.y), TownTile[1]);
            tilemapLayer[GlobalSettings.DelegateLayerNumber].SetTile(new Vector3Int(vector3.x, vector3.y-1), TownTile[2]);
            tilemapLayer[GlobalSettings.DelegateLayerNumber].SetTile(new Vector3Int(vector3.x + 1, vector3.y-1), TownTile[3]);
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                tilemapLayer[GlobalSettings.DelegateLayerNumber].SetTile(vector3, TownTile[0]);
                tilemapLayer[GlobalSettings.DelegateLayerNumber].SetTile(new Vector3Int(vector3.x + 1, vector3.y), TownTile[1]);
                tilemapLayer[GlobalSettings.DelegateLayerNumber].SetTile(new Vector3Int(vector3.x, vector3.y-1), TownTile[2]);
                tilemapLayer[GlobalSettings.DelegateLayerNumber].SetTile(new Vector3Int(vector3.x+1, vector3.y-1), TownTile[3]);
            }
        }
    }
    /// <summary>
    /// Empties the ground and nature layers at the cell, at z 0.
    /// </summary>
    private void MyClear(Vector3Int vector3)
    {
        tilemapLayer[0].SetTile(vector3, null);
        tilemapLayer[1].SetTile(vector3, null);

    }

    private void OnMouseEnter()
    {
        enter = true;
    }
    private void OnMouseExit()
    {
        // Removes the last preview, which Update stops clearing once enter is false.
        tilemapLayer[2].ClearAllTiles();
        enter = false;
    }
    void Update()
    {
        // Plain set mode with no selection has nothing to paint; other modes go on, and Preview
        // makes its own check.
        if (GlobalSettings.selectedTiles.Count < 1  && GlobalSettings.DelegateSetTileNumber == 0) return;
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The ground layer's grid turns the world point into a cell that is used for all layers.
        Vector3Int posID = tilemapLayer[0].WorldToCell(pos);
        



        if (!enter) return;
        // Town mode swaps the selection to TownTile and the brush to MyTownBrush for this frame;
        // both are restored at its end, pressed or not.
        if (GlobalSettings.DelegateSetTileNumber == 3)
        {
            MemoryTile.AddRange(GlobalSettings.selectedTiles);
            GlobalSettings.selectedTiles.Clear();
            GlobalSettings.selectedTiles.AddRange(TownTile);
            MemoryBrush = GlobalSettings.DelegateBrushNumber;
            GlobalSettings.DelegateBrushNumber = 5;
        }

        Preview(posID);

        // This fires while the button is held, not just when it is pressed, so brushes paint every
        // frame; BrushLine and MyTown check for presses themselves.
        if (Input.GetMouseButton(0))
            myDelegateBrush[GlobalSettings.DelegateBrushNumber](posID.x, posID.y, GlobalSettings.r);

        if (GlobalSettings.DelegateSetTileNumber == 3)
        {
            GlobalSettings.selectedTiles.Clear();
            GlobalSettings.DelegateBrushNumber = MemoryBrush;
            GlobalSettings.selectedTiles.AddRange(MemoryTile);
            MemoryTile.Clear();
        }
        

    }

    /// <summary>
    /// Runs the current brush on layer 2 with a single tile and plain set mode, then restores the
    /// globals. The brush reads only these globals, so the save and restore order must wrap the
    /// call. Nothing is previewed when the selection is empty.
    /// </summary>
    private void Preview(Vector3Int tilePos)
    {
        // Clearing first means the preview shows only this frame's brush.
        tilemapLayer[2].ClearAllTiles();
        if (GlobalSettings.selectedTiles.Count < 1) return;


        List<Tile> memoryTiles = new List<Tile>();
        memoryTiles.AddRange(GlobalSettings.selectedTiles);
        GlobalSettings.selectedTiles.Clear();
        // Only the first selected tile is shown, so the preview does not change tile from frame to
        // frame.
        GlobalSettings.selectedTiles.Add(memoryTiles[0]);
        int Memory = GlobalSettings.DelegateSetTileNumber;
        GlobalSettings.DelegateSetTileNumber = 0;
        int MemoryLayer = GlobalSettings.DelegateLayerNumber;
        // Layer 2 makes MySetTile skip its water and GlifTile checks and sends BrushLine into its
        // preview branch.
        GlobalSettings.DelegateLayerNumber = 2;



        myDelegateBrush[GlobalSettings.DelegateBrushNumber](tilePos.x, tilePos.y, GlobalSettings.r);
        GlobalSettings.selectedTiles.Clear();
        GlobalSettings.selectedTiles.AddRange(memoryTiles);


        GlobalSettings.DelegateLayerNumber = MemoryLayer;
        GlobalSettings.DelegateSetTileNumber = Memory;
    }
}
