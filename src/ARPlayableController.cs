/*
 * Wraps an optional VideoPlayer. With video null, IsPlaying and CanSetFullScreen give false,
 * GetProgress gives null and SetFullScreen returns false without acting, while SeekCurrent, Play
 * and Pause use video unchecked. Positions cross in whole milliseconds, and full screen draws on
 * the camera near plane instead of a material.
 */
using UnityEngine;
using UnityEngine.Video;

public class ARPlayableController : MonoBehaviour
{
    public VideoPlayer video;

    public bool IsPlaying()
    {
        return video != null && video.isPlaying;
    }

    public bool CanSetFullScreen()
    {
        return video != null;
    }

    public PlayProgress GetProgress()
    {
        if (video == null)
        {
            return null;
        }
        return new PlayProgress { Position = (int)(video.time * 1000), Duration = (int)(video.length * 1000) };
    }

    public void SeekCurrent(int position)
    {
        video.time = position / 1000.0;
    }

    public void Play()
    {
        video.Play();
    }

    public void Pause()
    {
        video.Pause();
    }

    public bool SetFullScreen(bool fullScreen)
    {
        if (!CanSetFullScreen())
        {
            return false;
        }
        video.renderMode = fullScreen ? VideoRenderMode.CameraNearPlane : VideoRenderMode.MaterialOverride;
        return true;
    }
}
