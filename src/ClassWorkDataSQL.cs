/*
 * Loads the saved list when the scene starts, builds one row per record under Container from the
 * NullGameObject template, and saves again when destroyed. Toggling a row's star updates that
 * record's Favourites and rebuilds every row, so the sorted order follows the change.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ClassWorkDataSQL : MonoBehaviour
{
    public GameObject Container, NullGameObject;
    public ForSave forSave = new ForSave();


    // Start is called before the first frame update
    void Start()
    {
        forSave.LoadGame();
        UpdateSlider(); // Заполнение записей при запуске игры из базы
    }        
    private void OnDestroy()
    {
        forSave.SaveGame();
    }
    public void SwitchFavourites(GameObject PressObject)
    {
        string MySortkey; // Переключатель для словаря по избранному
        if (PressObject.GetComponent<Text>().text == "★") // Если нажат элемент "★", меняем его на "☆"
        {
            PressObject.GetComponent<Text>().text = "☆";
            MySortkey = "☆";
        }           
        else
        {
            PressObject.GetComponent<Text>().text = "★";
            MySortkey = "★";
        }
        // Finds the record by id through the ClassButton on the parent of the pressed star label.
        MyGlobalVariables.DataSQL.Where(i => i.id == PressObject.transform.parent.GetComponent<ClassButton>().SQLRecord.id).FirstOrDefault().Favourites = MySortkey;
        UpdateSlider();
    }
    public void UpdateSlider()
    {
        // Old rows are collected before the new ones get the same tag, so only the old ones are
        // destroyed.
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Delete");
        MyGlobalVariables.DataSQL = MyGlobalVariables.MySort(MyGlobalVariables.DataSQL);
        foreach (GameObject gameObject in gameObjects)
        {
            Destroy(gameObject);
        }
        for (int i = 0; i < MyGlobalVariables.DataSQL.Count; i++)
        {         
            GameObject prefab1 = Instantiate(NullGameObject, new Vector3(0, 0, 0), Quaternion.identity);
            prefab1.transform.SetParent(Container.transform);
            // SetParent keeps the world scale by default, so the local scale is reset to match the
            // container's.
            prefab1.transform.localScale = new Vector3(1, 1, 1);
            // передаём выбранный элемент базы в изменяющийся обьект
            prefab1.GetComponent<ClassButton>().SQLRecord = MyGlobalVariables.DataSQL[i];
            prefab1.tag = "Delete";
            // Text1, Text2 and Text3 are child labels of the row template for the star, the name
            // and the date.
            prefab1.transform.Find("Text1").gameObject.GetComponent<Text>().text = MyGlobalVariables.DataSQL[i].Favourites;
            prefab1.transform.Find("Text2").gameObject.GetComponent<Text>().text = MyGlobalVariables.DataSQL[i].Name;
            prefab1.transform.Find("Text3").gameObject.GetComponent<Text>().text = MyGlobalVariables.DataSQL[i].Data;
        }
    }    
}
