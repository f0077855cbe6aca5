/*
 * Clicking writes count into the int pref named prefsName, replacing any earlier value.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClicktoChangePrefs : MonoBehaviour,IPointerClickHandler {
    public string prefsName;
    public int count;

    public void OnPointerClick(PointerEventData eventData)
    {
        PlayerPrefs.SetInt(prefsName, count);
    }
}
