/*
 * Compile-time URL constants; the dataset endpoint is derived from ServerHost, so changing the
 * host also moves it.
 */
using UnityEngine;

public class Config
{
    public const string ServerHost = "http://www.arportal.example";
    public const string ARDatasetUrl = ServerHost + "/api/getDataSet";
    public const string HomepageUrl = "http://web.arportal.example";
}
