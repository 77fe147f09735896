// Stand-in for Unity's events (the engine's).
namespace UnityEngine.Events;

public class UnityEvent<T0>
{
    Action<T0> listeners;

    public void AddListener(Action<T0> call) { listeners += call; }

    public void RemoveAllListeners() { listeners = null; }

    public void Invoke(T0 arg0) { listeners?.Invoke(arg0); }
}
