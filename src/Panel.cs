/*
 * Connects the editor's UI controls to GlobalSettings and to scene actions. The slider and
 * dropdowns write the radius and delegate indices directly, so the dropdown option order must
 * match AddTile's delegate tables. The container buttons show one tile palette, clear the
 * selection and its highlights, then set the target layer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public class Panel : MonoBehaviour
{
    public Slider sliderRadius;

    public GameObject ContainerGround;
    public GameObject ContainerNature;
    public GameObject ContainerMiscellaneous;
    public GameObject ContainerTown;

    public Dropdown dropdownSetTile;
    public Dropdown dropdownBrush;

    public void SetRadius()
    {
        GlobalSettings.r = (int)sliderRadius.value;
    }
    public void Close()
    {
        Application.Quit();
    }
    public void Back()
    {
        // ForSave runs before the scene change; the AddTile in this scene saves again from
        // OnDestroy as the scene unloads.
        ForSave forSave = new ForSave();
        forSave.SaveGame();
        SceneManager.LoadScene(0);
    }

    public void CleatAll()
    {
        // Clears every Tilemap in the scene, the preview included, then rebuilds the base through
        // the first AddTile found.
        Tilemap[] tilemaps = FindObjectsOfType(typeof(Tilemap)) as Tilemap[];
        foreach (Tilemap tilemap in tilemaps)
        {
            tilemap.ClearAllTiles();
        }
        AddTile[] addTiles = FindObjectsOfType(typeof(AddTile)) as AddTile[];
        addTiles[0].SetMap();
    }

    public void EnabledGroundContainer()
    {
        EnabledSelecteditems();
        ContainerGround.SetActive(true);
        ContainerNature.SetActive(false);
        ContainerMiscellaneous.SetActive(false);
        ContainerTown.SetActive(false);
        // The ground container targets layer 0; the other three target layer 1.
        GlobalSettings.DelegateLayerNumber = 0;
    }
    public void EnabledNatureContainer()
    {
        EnabledSelecteditems();
        ContainerGround.SetActive(false);
        ContainerNature.SetActive(true);
        ContainerMiscellaneous.SetActive(false);
        ContainerTown.SetActive(false);
        GlobalSettings.DelegateLayerNumber = 1;
    }

    public void EnabledTownContainer()
    {
        EnabledSelecteditems();
        ContainerGround.SetActive(false);
        ContainerNature.SetActive(false);
        ContainerMiscellaneous.SetActive(false);
        ContainerTown.SetActive(true);
        GlobalSettings.DelegateLayerNumber = 1;
    }
    public void EnabledMiscellaneousContainer()
    {
        EnabledSelecteditems();
        ContainerGround.SetActive(false);
        ContainerNature.SetActive(false);
        ContainerMiscellaneous.SetActive(true);
        ContainerTown.SetActive(false);
        GlobalSettings.DelegateLayerNumber = 1;
    }
    /// <summary>
    /// Empties the selection and hides every highlight so the two stay in step, because
    /// SetSelectedTiles uses its highlight as the selected flag.
    /// </summary>
    private void EnabledSelecteditems()
    {
        GlobalSettings.selectedTiles.Clear();
        SetSelectedTiles[] selectedTiles = FindObjectsOfType(typeof(SetSelectedTiles)) as SetSelectedTiles[];
        foreach (var item in selectedTiles)
        {
            item.gameObject.GetComponent<Image>().enabled = false;
        }
    }
    public void DropDownControllerSetTile()
    {
        // The value must stay within myDelegateSetTile's four slots.
        GlobalSettings.DelegateSetTileNumber = dropdownSetTile.value;
    }
    public void DropDownControllerBrush()
    {
        GlobalSettings.DelegateBrushNumber = dropdownBrush.value;
    }
}
