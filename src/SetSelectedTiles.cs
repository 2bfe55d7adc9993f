/*
 * Toggles one palette tile in the shared selection, using the Image's enabled state as the
 * selected flag; Remove drops one copy of the tile, and the Image and the list change together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;

public class SetSelectedTiles : MonoBehaviour
{
    public Tile tile;
    public Image image;

    public void SetTiles()
    {
        if (image.enabled == true)
        {
            GlobalSettings.selectedTiles.Remove(tile);
            image.enabled = false;
        }
        else
        {
            GlobalSettings.selectedTiles.Add(tile);
            image.enabled = true;
        }
    }
}
