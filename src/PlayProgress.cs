// In milliseconds.
public class PlayProgress
{
    /// <summary>
    /// Set by GetProgress, which truncates seconds × 1000: 1.2345 s gives 1234.
    /// </summary>
    public int Position { get; set; }
    public int Duration { get; set; }
}
