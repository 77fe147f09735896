/*
 * Builds every path under Application.persistentDataPath through Folder, which creates the folder
 * when it is missing and returns its full path, so even reading CacheRoot or a file path creates a
 * folder. The file getters name a file inside a dataset's folder without creating the file.
 */
using System.IO;
using UnityEngine;

public static class AppPaths
{
    public static string CacheRoot
    {
        get { return Folder("cache"); }
    }

    public static string GetLocalFileStore(string id)
    {
        return Folder(Path.Combine("datasets", id));
    }

    public static string GetLocalDatasetJsonFilePath(string id)
    {
        return Path.Combine(GetLocalFileStore(id), "dataset.json");
    }

    public static string GetLocalDatasetNameFilePath(string id)
    {
        return Path.Combine(GetLocalFileStore(id), "name.txt");
    }

    public static string GetLocalCoverFilePath(string id)
    {
        return Path.Combine(GetLocalFileStore(id), "cover.txt");
    }

    private static string Folder(string path)
    {
        return Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, path)).FullName;
    }
}
