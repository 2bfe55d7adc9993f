/*
 * Adds a record built from the two text fields, saves the list and opens scene 1 with that new
 * record selected.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using static MyGlobalVariables;

public class ClassNewRecord : MonoBehaviour
{
    public TextMeshProUGUI textName;
    public TextMeshProUGUI textDescription;
    public GameObject MenuNewRecord;

    public void CreateStringAndOpenScene()
    {       
        DataSQL.Add(new MyClass
        {
            id = DataSQL.Count == 0 ? 0 : DataSQL.Max(r => r.id) + 1,
            Favourites = "☆",
            Name = textName.text,
            Data = DateTime.Now.ToString("M/d/yyyy"),
            Description = textDescription.text
        });           
        //Open New Scene with parametres             
        OpenNewScene();
    }

    public void SetAciveMenu(bool Active)
    {
        MenuNewRecord.SetActive(Active);
    }
    public void OpenNewScene()
    {
        ForSave forSave = new ForSave();
        forSave.SaveGame();
        MenuNewRecord.SetActive(false);
        // The record just added by CreateStringAndOpenScene is the last element, since Add
        // appends.
        CurrentObject = DataSQL[DataSQL.Count - 1];
        SceneManager.LoadScene(1);
    }
}
