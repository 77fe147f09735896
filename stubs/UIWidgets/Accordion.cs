// Small working replacement for the UIWidgets asset's accordion.
using UnityEngine;

namespace UIWidgets;

public class AccordionItem
{
    public GameObject ToggleObject;
    public GameObject ContentObject;
    public bool Open;
}

public class Accordion : MonoBehaviour
{
    public List<AccordionItem> Items = new();

    public void ToggleItem(AccordionItem item)
    {
        item.Open = !item.Open;
        item.ContentObject.SetActive(item.Open);
    }
}
