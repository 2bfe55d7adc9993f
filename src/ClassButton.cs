/*
 * Drives one row of the record list: a left click selects its record into the shared CurrentObject
 * and shows its name and description, a right click also opens a context menu by the pointer, and
 * a double click opens scene 1 for that record. DeleteRecord, EditRecord and SaveRecord act on
 * CurrentObject, not on this row's SQLRecord, so a row must be selected first. Editing swaps the
 * Text labels for input fields, and EnabledEdit swaps them back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using static MyGlobalVariables;
using UnityEngine.UI;

public class ClassButton : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// NameText and DescriptionText show the selected record; the two input fields and ButtonSave
    /// replace them while editing.
    /// </summary>
    public GameObject NameText, DescriptionText, NameInputField, DescriptionInputField, ButtonSave, ContextMenu;

    public MyClass SQLRecord;

    public void OnPointerClick(PointerEventData eventData)
    {
        // eventData –  данные о нажатие на обьект с которого вызвалась функция
        if ( eventData.clickCount == 1 && eventData.button == PointerEventData.InputButton.Left)
            OnLeftClic();                

        else if (eventData.clickCount > 1 && eventData.button == PointerEventData.InputButton.Left)
            OnMultiClick();

        else if (eventData.button == PointerEventData.InputButton.Right)
            OnRightClick();

        EnabledEdit(); // Сбрасываем на левом клике/правом клике состояние обьекта на нобрабатываемое                  
    }

    /// <summary>
    /// Writes the list to disk before quitting, so changes made in this session are kept.
    /// </summary>
    public void Close()
    {
        ForSave forSave = new ForSave();
        forSave.SaveGame();
        Application.Quit();
    }

    // Выбор элемента списка или его избранных - действие ЛКМ ...
    void OnLeftClic()
    {
        CurrentObject = SQLRecord; // Передача обьекта со "словарём и его избранных - сигналами" между скриптами
        SetActiveContextMenu(false);            
        NameText.GetComponent<Text>().text = SQLRecord.Name;
        DescriptionText.GetComponent<Text>().text = SQLRecord.Description;
    }

    // Активация выпадающего меню ПКМ
    void OnRightClick()
    {
        CurrentObject = SQLRecord;
        SetActiveContextMenu(true);            
        // Puts the menu 125 pixels right of and below the pointer; the z of 1 is the distance in
        // front of the camera that ScreenToWorldPoint uses.
        Vector3 MousePos = new Vector3(Input.mousePosition.x + 125, Input.mousePosition.y - 125, 1);
        ContextMenu.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(MousePos).x, Camera.main.ScreenToWorldPoint(MousePos).y, 1);             
        NameText.GetComponent<Text>().text = SQLRecord.Name;           
        DescriptionText.GetComponent<Text>().text = SQLRecord.Description;
    }

    // Загрузка выбранного словаря по двойному ЛКМ
    void OnMultiClick()
    {
        CurrentObject = SQLRecord;       
        SceneManager.LoadScene(1);
    }

    public void SetActiveContextMenu(bool active)
    {
        ContextMenu.SetActive(active);
    }
    public void DeleteRecord()
    {
        // Removes every entry whose id matches the selected record, then stores a freshly sorted
        // copy back into DataSQL.
        DataSQL.RemoveAll(i => i.id == CurrentObject.id);               
        DataSQL = MySort(DataSQL);
        CurrentObject = null;
        SetActiveContextMenu(false);              
        NameText.GetComponent<Text>().text = "";           
        DescriptionText.GetComponent<Text>().text = "";
    }
    public void EditRecord()
    {              
        SetActiveContextMenu(false);
        ButtonSave.gameObject.SetActive(true);
        NameInputField.gameObject.SetActive(true);
        DescriptionInputField.gameObject.SetActive(true);
        NameText.gameObject.SetActive(false);
        DescriptionText.gameObject.SetActive(false);
        // Prefills the fields from the labels, which hold the selected record after a left or
        // right click.
        NameInputField.GetComponent<InputField>().text = NameText.GetComponent<Text>().text;
        DescriptionInputField.GetComponent<InputField>().text = DescriptionText.GetComponent<Text>().text;
    }
    public void SaveRecord()
    {
        EnabledEdit();
        SetActiveContextMenu(false);
        NameText.GetComponent<Text>().text = NameInputField.GetComponent<InputField>().text;
        DescriptionText.GetComponent<Text>().text = DescriptionInputField.GetComponent<InputField>().text;               
        // CurrentObject is the same instance as the row's record in DataSQL, so this edits the
        // list in place; nothing is written to disk here.
        CurrentObject.Name = NameText.GetComponent<Text>().text;
        CurrentObject.Description = DescriptionText.GetComponent<Text>().text;
    }
    public void EnabledEdit()
    {
        ButtonSave.gameObject.SetActive(false);
        NameInputField.gameObject.SetActive(false);
        DescriptionInputField.gameObject.SetActive(false);
        NameText.gameObject.SetActive(true);
        DescriptionText.gameObject.SetActive(true);
    }
}
