/*
 * Saves and loads the shared record list as one binary-formatted ForSave object in MySaveData.dat
 * under Application.persistentDataPath. SaveGame copies DataSQL into saveData and writes this
 * whole object. LoadGame reads it back and replaces DataSQL with the stored list, and does nothing
 * if the file is absent. Loading goes through a binder that accepts only the types a save is made
 * of.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using System.IO;
using static MyGlobalVariables;

[System.Serializable]

/// <summary>
/// Сериализация обьектов для сохранения в "бинарном формате" для данной IDE
/// </summary>
public class ForSave
{
    private List<MyClass> saveData = new List<MyClass>();
    public void SaveGame()
    {              
        var binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        // File.Create overwrites any earlier save.
        FileStream file = File.Create(Application.persistentDataPath + "/MySaveData.dat");
        saveData.Clear(); 
        saveData.AddRange(DataSQL); // Заполнение класса в списке из листа DataSQL
        binaryFormatter.Serialize(file, this);
        file.Close();
    }
    public void LoadGame()
    {
        if (File.Exists(Application.persistentDataPath + "/MySaveData.dat"))
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            binaryFormatter.Binder = new SaveDataBinder();
            using FileStream file = File.Open(Application.persistentDataPath + "/MySaveData.dat", FileMode.Open);
            ForSave data = (ForSave)binaryFormatter.Deserialize(file);
            file.Close();
            DataSQL = data.saveData;
        }
    }

    /// <summary>
    /// Deletes the save file and empties this instance's copy; DataSQL in memory is left as it is.
    /// </summary>
    public void ResetData()
    {
        if (File.Exists(Application.persistentDataPath + "/MySaveData.dat"))
        {
            File.Delete(Application.persistentDataPath + "/MySaveData.dat");
            saveData.Clear();
        }
    }

    // Допускает при загрузке только типы, из которых состоит файл сохранения
    private sealed class SaveDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Each type name read from the stream is resolved here; an unknown name yields null
            // and is refused below.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (!IsAllowed(type))
                throw new SerializationException("Unexpected type in save data: " + typeName);
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            if (type == null)
                return false;
            // Arrays and List<T> are judged by their element type, which also covers the array a
            // list is stored with.
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return IsAllowed(type.GetGenericArguments()[0]);
            return type.IsPrimitive
                || type == typeof(string)
                || type == typeof(ForSave)
                || type == typeof(MyClass)
                || type == typeof(MyStruct);
        }
    }
}
