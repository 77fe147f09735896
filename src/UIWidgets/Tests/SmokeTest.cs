/*
 * Checks an accordion after a five-second wait: the first item must be open with active content,
 * then each item not named Exit is toggled in turn, five seconds apart, before the application
 * quits.
 */
using System.Collections;
using UIWidgets.Utilities;
using UnityEngine;

namespace UIWidgets.Tests
{
    public class SmokeTest : MonoBehaviour
    {
        [SerializeField] Accordion accordion;
        void Start()
        {
            StartCoroutine(SimpleCheck());
        }
        
        IEnumerator SimpleCheck()
        {
          yield return new WaitForSeconds(5);  
          var items = accordion.Items;
          // Either failed condition throws, which ends the coroutine before any item is toggled or
          // the application quits.
          if ((accordion.Items[0].Open == false) || (accordion.Items[0].ContentObject.activeSelf == false))
              throw new UnityException("Overview is not active!");
            foreach(var item in items) {
                if (item.ToggleObject.name == "Exit")
                    continue;
                accordion.ToggleItem(item);
            yield return new WaitForSeconds(5);
          }
          Application.Quit();
        }
    }
}
