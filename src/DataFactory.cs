using System.IO;
using PriraRen.SaveLoad.Cryptography;
using UnityEngine;

/// <summary>
/// Keeps one data object in its own encrypted JSON file under Application.persistentDataPath: the
/// file is read when the factory is made (a new object when there is none) and written on Save.
/// </summary>
public class DataFactory<T> where T : new()
{
    private string m_filePath;

    public T Data { get; set; }

    public DataFactory(string a_fileName)
    {
        m_filePath = Path.Combine(Application.persistentDataPath, a_fileName);
        Data = File.Exists(m_filePath) ? JsonUtility.FromJson<T>(Encryption.DecryptData(File.ReadAllText(m_filePath))) : JsonUtility.FromJson<T>("{}");
    }

    /// <summary>
    /// Writes the file without telling the save listeners.
    /// </summary>
    public void Save()
    {
        File.WriteAllText(m_filePath, Encryption.EncryptData(JsonUtility.ToJson(Data)));
    }

    /// <summary>
    /// Writes the file; with a_setDataDirty the save listeners (DataFactoryEventHelper) are told
    /// that player data changed.
    /// </summary>
    public void Save(bool a_setDataDirty)
    {
        Save();

        if (a_setDataDirty)
        {
            DataFactoryEventHelper.OnSave();
        }
    }
}
