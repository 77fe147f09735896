// Stand-ins for Unity's UI (the engine's).
namespace UnityEngine.UI;

public class Slider : Component
{
    float current;
    public float maxValue;
    public readonly Events.UnityEvent<float> onValueChanged = new();

    public float value
    {
        get { return current; }
        // Unclamped here, unlike Unity's Slider, which clamps.
        set
        {
            if (value != current)
            {
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

public class Image : Component
{
    public Sprite sprite;
}
