// Stand-in for the Unity engine (a host): a scene's parts and the frame.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    internal static readonly List<Component> components = new();
    internal static readonly List<IEnumerator> coroutines = new();
    static int frames;
    internal static bool quit;

    public static void LoadScene()
    {
        components.RemoveAll(c => !c.gameObject.keptOnLoad);
        coroutines.Clear();
        quit = false;
    }

    public static bool RunFrame()
    {
        foreach (var component in components.ToArray())
        {
            if (!component.started)
            {
                component.started = true;
                Call(component, "Start");
            }
            Call(component, "Update");
        }
        coroutines.RemoveAll(routine => !Step(routine));
        Time.time = ++frames * Time.deltaTime;
        return coroutines.Count > 0 && !quit;
    }

    static bool Step(IEnumerator routine)
    {
        var wait = routine.Current as WaitForSeconds;
        return wait != null && Time.time < wait.until || routine.MoveNext();
    }

    static void Call(Component component, string name)
    {
        component.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
    }
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.1 s here, unlike Unity, where it is the measured length of the last frame.
    /// </summary>
    public const float deltaTime = 0.1f;
    public static float time { get; internal set; }
}

public static class Application
{
    public static string persistentDataPath = Path.GetTempPath() + "persistentDataPath";

    public static void Quit() { Engine.quit = true; }
}

public static class Debug
{
    public static void Log(object message) { Console.Error.WriteLine(message); }
    public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
}

public class WaitForSeconds
{
    internal readonly float until;

    public WaitForSeconds(float seconds) { until = Time.time + seconds; }
}

public class SerializeField : Attribute { }

public class UnityException : Exception
{
    public UnityException(string message) : base(message) { }
}

public class Object
{
    public string name;
    public bool keptOnLoad;

    public static void DontDestroyOnLoad(Object target) { target.keptOnLoad = true; }
}

public class Sprite : Object { }

public class GameObject : Object
{
    public readonly RectTransform transform = new();

    public GameObject(string name) { this.name = name; }

    public bool activeSelf { get; private set; } = true;

    /// <summary>
    /// Only sets the flag: components on an inactive object still get Start and Update here, unlike
    /// Unity, which skips them.
    /// </summary>
    public void SetActive(bool value) { activeSelf = value; }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        Engine.components.Add(component);
        return component;
    }
}

public class Component : Object
{
    internal bool started;

    public GameObject gameObject { get; internal set; }
    public RectTransform transform { get { return gameObject.transform; } }
}

public class RectTransform
{
    public RectTransform parent;

    public void SetParent(RectTransform parent, bool worldPositionStays) { this.parent = parent; }
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) { Engine.coroutines.Add(routine); }
}

public class WWW
{
    static readonly HttpClient client = new();
    readonly CancellationTokenSource cancel = new();
    readonly Task<byte[]> request;

    public WWW(string url) { request = client.GetByteArrayAsync(url, cancel.Token); }

    public bool isDone { get { return request.IsCompleted; } }
    /// <summary>
    /// Only 0 or 1 here, unlike Unity, which reports fractional download progress.
    /// </summary>
    public float progress { get { return isDone ? 1 : 0; } }
    public string error { get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; } }
    public byte[] bytes { get { return request.Result; } }

    public void Dispose() { cancel.Cancel(); }
}
