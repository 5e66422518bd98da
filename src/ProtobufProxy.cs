/*
 * Static helpers that write and read protobuf-net serialized objects to files, plus a save-time
 * file named b under Application.persistentDataPath holding the Unix seconds of the latest Save.
 * Save writes the object first, then the timestamp. LoadLastSaveTimeStamp returns 0 and Load
 * returns default(T) when their file is absent, so callers must handle a zero or null result.
 */
using System.IO;
using UnityEngine;

public class ProtobufProxy
{
    /// <summary>
    /// Creates the directory only when it is missing; File.Create does not create parent folders,
    /// so a save into a new folder needs this first.
    /// </summary>
    public static void ValidDirectory(string path)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }

    public static void RemoveFile(string path)
    {
        File.Delete(path);
    }

    public static void Save<T>(string path, T instance)
    {
        // File.Create truncates an existing file, so each save replaces the previous contents.
        using (FileStream fs = File.Create(path))
        {
            ProtoBuf.Serializer.Serialize(fs, instance);
        }
        // Written on every Save whatever path was used, so it holds the time of the most recent
        // save of any object.
        using (FileStream fs = File.Create(Path.Combine(Application.persistentDataPath, "b")))
        {
            ProtoBuf.Serializer.Serialize(fs, TimeUtils.GetCurrentUnixTimestampSeconds());
        }
    }

    public static long LoadLastSaveTimeStamp()
    {
        bool isTimeExist = CheckFileExist(Path.Combine(Application.persistentDataPath, "b"));
        long result = 0;
        if (!isTimeExist)
        {
            return result;
        }
        using (FileStream fs = File.OpenRead(Path.Combine(Application.persistentDataPath, "b")))
        {
            result = ProtoBuf.Serializer.Deserialize<long>(fs);

        }
        return result;
    }


    public static T Load<T>(string path)
    {
        bool isFileExist = CheckFileExist(path); 
        if (!isFileExist)
        {
            return default(T);
        }
        T instance = default(T);
      
        using (FileStream fs = File.OpenRead(path))
        {
            instance = ProtoBuf.Serializer.Deserialize<T>(fs);
        }

        return instance;
    }

    public static bool CheckFileExist(string path)
    {
        return File.Exists(path);
    }
}
