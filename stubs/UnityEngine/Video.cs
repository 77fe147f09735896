// Stand-in for Unity's video player (a renderer): no decoding; the scene sets length.
namespace UnityEngine.Video;

public enum VideoRenderMode { CameraNearPlane, MaterialOverride }

public class VideoPlayer : Component
{
    public double time;
    public double length;
    public VideoRenderMode renderMode;
    public bool isPlaying { get; private set; }

    public void Play() { isPlaying = true; }

    public void Pause() { isPlaying = false; }

    void Update() { time = isPlaying ? Math.Min(length, time + Time.deltaTime) : time; }
}
