/*
 * Downloads the files of an ARDataset as a Unity coroutine that the caller must drive, copying
 * each into the dataset's local store. GetDownloadItems lists the cover URL as optional, then a
 * required marker and content per entry. Each item is fetched through CachedWWW and copied on a
 * background thread, while onProgress is called once per frame. Once every item is handled, the
 * dataset's JSON, name and cover URL are written to local files. Cancel sets a flag that the
 * coroutine checks between frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class ARDatasetDownloader
{
    public class Progress
    {
        public int totalFileCount;
        public int downloadedFileCount;
        public float currentFileProgress;
    }

    private struct DownloadItem
    {
        public string url;
        public bool mustSuccess;

        public DownloadItem(string url, bool mustSuccess)
        {
            this.url = url;
            this.mustSuccess = mustSuccess;
        }
    }

    public delegate void OnProgress(Progress progress);

    public readonly OnProgress onProgress;

    private readonly ARDataset dataset;
    private string error;
    /// <summary>
    /// Set by Cancel and read by the running coroutine; DownloadToLocal clears it at start, so a
    /// Cancel made before a run begins is discarded.
    /// </summary>
    private bool cancelFlag;

    public ARDatasetDownloader(ARDataset dataset, OnProgress onProgress = null)
    {
        this.dataset = dataset;
        this.onProgress = onProgress;
    }

    public string ErrorMesssage
    {
        get { return error; }
    }

    public IEnumerator DownloadToLocal()
    {
        error = null;
        cancelFlag = false;
        var downloadItems = GetDownloadItems();
        var downloaded = 0;
        if (cancelFlag)
        {
            yield break;
        }
        foreach (var item in downloadItems)
        {
            CachedWWW www = new CachedWWW(item.url, AppPaths.CacheRoot, CachedWWW.LoadType.CACHE_FIRST);
            while (!www.isDone)
            {
                if (cancelFlag)
                {
                    www.Stop();
                    yield break;
                }
                if (onProgress != null)
                {
                    // Only finished items count, so with 5 items and 2 done this reports 2 of 5
                    // plus the current item's fraction.
                    onProgress(new Progress { totalFileCount = downloadItems.Count, downloadedFileCount = downloaded, currentFileProgress = www.progress });
                }
                yield return null;
            }
            if (cancelFlag)
            {
                yield break;
            }
            // The error is there once the item is done. A failed optional item does not abort; a
            // required failure stops the run and leaves its message in ErrorMesssage.
            if (www.error != null && item.mustSuccess)
            {
                error = www.error;
                yield break;
            }
            // The coroutine polls copying each frame while the copy runs on another thread, and
            // the thread sets error before clearing copying.
            bool copying = true;
            string dstPath = AppPaths.GetLocalFileStore(dataset.id);
            System.Threading.Thread copyThread = new System.Threading.Thread(delegate ()
            {
                try
                {
                    www.CopyCache(dstPath);
                }
                catch (Exception e)
                {
                    // A failed copy of an optional item sets error to null, so the run goes on.
                    error = item.mustSuccess ? e.Message : null;
                }
                copying = false;
            });
            copyThread.Start();
            while (copying)
            {
                yield return null;
            }
            // A required copy failure ends the run, and downloaded stays below the total.
            if (error != null)
            {
                yield break;
            }
            ++downloaded;
        }
        // These metadata files are written only after the loop has handled every item.
        string dataJson = JsonConvert.SerializeObject(dataset);
        System.IO.File.WriteAllText(AppPaths.GetLocalDatasetJsonFilePath(dataset.id), dataJson);
        System.IO.File.WriteAllText(AppPaths.GetLocalDatasetNameFilePath(dataset.id), dataset.name);
        System.IO.File.WriteAllText(AppPaths.GetLocalCoverFilePath(dataset.id), dataset.showUrl);
        if (onProgress != null)
        {
            onProgress(new Progress { totalFileCount = downloadItems.Count, downloadedFileCount = downloadItems.Count, currentFileProgress = 1 });
        }
    }

    public void Cancel()
    {
        cancelFlag = true;
    }

    List<DownloadItem> GetDownloadItems()
    {
        var items = new List<DownloadItem>();
        // With a null cover URL the list holds exactly two items per content entry.
        if (dataset.showUrl != null)
        {
            items.Add(new DownloadItem(dataset.showUrl, false));
        }
        foreach (var item in dataset.contents)
        {
            items.Add(new DownloadItem(item.marker, true));
            items.Add(new DownloadItem(item.content, true));
        }
        return items;
    }
}
