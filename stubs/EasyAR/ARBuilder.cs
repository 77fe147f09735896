// Stand-in for the EasyAR SDK's camera (a device): open or closed.
namespace EasyAR;

public class ARBuilder
{
    public static readonly ARBuilder Instance = new();
    public CameraDeviceBehaviour[] CameraDeviceBehaviours;
}

public class CameraDeviceBehaviour
{
    public bool opened = true;

    public void Close() { opened = false; }

    public void OpenAndStart() { opened = true; }
}
