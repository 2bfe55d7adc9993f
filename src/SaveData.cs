/*
 * Groups a few plain values and a Tilemap reference into one serializable class.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

[System.Serializable]
class SaveData
{
    public int savedInt;
    public float savedFloat;
    public bool savedBool;
    public string savedString;    
    public Tilemap savedTilemap;
}
