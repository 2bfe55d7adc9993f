/*
 * Keeps the record list and the selected record in static fields, so both survive scene loads and
 * are shared by every script.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public static class MyGlobalVariables
{
    public static List<MyClass> DataSQL = new List<MyClass>(); // База для всех данных приложения

    public static MyClass CurrentObject = null;    

    // Функция сортировки ListStringDataSQL - избранное - список - всё, по алфавиту
    public static List<MyClass> MySort(List<MyClass> OldList)
    {
        // Returns a new list ordered by the Favourites mark, then by Name, and leaves OldList
        // unchanged.
        return OldList.OrderBy(x => x.Favourites).ThenBy(x => x.Name).ToList();
    }    

    [System.Serializable]
    public class MyClass
    {
        public int id { get; set; }
        public string Favourites { get; set; }
        public string Name { get; set; }
        public string Data { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Saved together with the record, since the binary formatter writes all of its fields.
        /// </summary>
        public List<MyStruct> myList = new List<MyStruct>();
    }

    // позиция, номер tilemap , ... (x, y, numTile / x,y,z)
    [System.Serializable]
    public struct MyStruct
    {          
        public string NameLayer;
        public string NameTile;
        public int x;
        public int y;
        public int z;
    }
}
