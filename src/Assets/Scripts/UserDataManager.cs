/*
 * Reads and writes one byte file in Unity's persistent data folder; reading gives null when the
 * file doesn't exist, and writing replaces the whole file.
 */
using System.IO;
using UnityEngine;

public class UserDataManager : MonoBehaviour
{
    readonly string     itsFileName = "UserData.bytes";


    public byte[] ReadBytes()
    {
        string  aPath = Path.Combine(Application.persistentDataPath, itsFileName);

        return File.Exists(aPath) ? File.ReadAllBytes(aPath) : null;
    }


    public void WriteBytes(byte[] theBytes)
    {
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, itsFileName), theBytes);
    }
}
