/*
 * Stores a SaveObject as JSON in one file under the persistent data folder; all three methods
 * build that path by string concatenation.
 */
using UnityEngine;
using System.IO;
public static class SaveManager
{
    /// <summary>
    /// Both parts begin with a slash because they are appended straight onto the persistent data
    /// path.
    /// </summary>
    public static string directory = "/SaveData";
    public static string fileName = "/Save.txt";
    public static void Save(SaveObject toSave)
    {

        string dir = Application.persistentDataPath + directory;
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        string json = JsonUtility.ToJson(toSave);
        File.WriteAllText(dir + fileName, json);
    }
    public static SaveObject Load()
    {
        string fullPath = Application.persistentDataPath + directory + fileName;
        // A missing file yields a fresh SaveObject instead of null.
        SaveObject result = new SaveObject();
        if (File.Exists(fullPath))
        {
            result = JsonUtility.FromJson<SaveObject>(File.ReadAllText(fullPath));

        }
        else
        {
            Debug.Log("No save file");
        }
        return result;
    }
    public static void DeleteSave()
    {
        if (Directory.Exists(Application.persistentDataPath + directory))
            File.Delete(Application.persistentDataPath + directory + fileName);
    }
}
