/*
 * A request starts only when the URL has no cache file; otherwise www stays null and the object
 * reads as done, with no error. After isDone, CopyCache caches a successful download, then copies
 * any cache file into dstPath under its own name.
 */
using System;
using System.IO;
using UnityEngine;

// Loads a URL through a file cache under cacheRoot: one file a URL.
public class CachedWWW
{
    public enum LoadType
    {
        CACHE_FIRST
    }

    private readonly string cachePath;
    private readonly WWW www;

    public CachedWWW(string url, string cacheRoot, LoadType loadType)
    {
        cachePath = Path.Combine(cacheRoot, Uri.EscapeDataString(url));
        if (!File.Exists(cachePath))
        {
            www = new WWW(url);
        }
    }

    public bool isDone
    {
        get { return www == null || www.isDone; }
    }

    public float progress
    {
        get { return www == null ? 1 : www.progress; }
    }

    public string error
    {
        get { return www == null ? null : www.error; }
    }

    public void Stop()
    {
        if (www != null)
        {
            www.Dispose();
        }
    }

    public void CopyCache(string dstPath)
    {
        if (www != null && www.error == null)
        {
            File.WriteAllBytes(cachePath, www.bytes);
        }
        if (File.Exists(cachePath))
        {
            File.Copy(cachePath, Path.Combine(dstPath, Path.GetFileName(cachePath)), true);
        }
    }
}
