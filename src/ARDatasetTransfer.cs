/*
 * Holds a dataset and its flags on an object that survives scene loads.
 */
using UnityEngine;

public class ARDatasetTransfer : MonoBehaviour
{
    public ARDataset Dataset { get; set; }
    public bool Local { get; set; }
    public bool Redownload { get; set; }

    // Use this for initialization
    protected void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
