using UnityEngine;

public class Config
{
    public const string ServerHost = "http://www.arportal.example";
    /// <summary>
    /// Repeats the ServerHost value literally, so update both together.
    /// </summary>
    public const string ARDatasetUrl = "http://www.arportal.example/api/getDataSet";
    public const string HomepageUrl = "http://web.arportal.example";
}
