/*
 * Shows or hides a group of palette buttons and resets each button's highlight from whether its
 * tile is currently selected. Every object needs an Image and a SetSelectedTiles. The arrow label
 * shows whether the first object is now visible.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;

public class SapTile : MonoBehaviour
{
    public GameObject[] gameObjects;
    public Text text;
    public void SetActive()
    {
        foreach (var item in gameObjects)
        {
            item.SetActive(!item.activeSelf);

            item.GetComponent<Image>().enabled = false;

            foreach (var tile in GlobalSettings.selectedTiles)
            {
                if(item.GetComponent<SetSelectedTiles>().tile == tile)
                {
                    item.GetComponent<Image>().enabled = true;
                }
            }

        }
        if (gameObjects[0].activeSelf)
        {
            text.text = "←";
        }
        else
        {
            text.text = "→";
        }
    }
}
