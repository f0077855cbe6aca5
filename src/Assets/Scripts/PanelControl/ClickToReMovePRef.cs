/*
 * Clicking clears the tool recorded on the parent's TP_UP_Down, blanks the pref keyed by the
 * parent's name, and calls UpDownByWeight(0.2f).
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickToReMovePRef : MonoBehaviour, IPointerClickHandler
{
    string parentName;
    Transform rawParent;

    public void OnPointerClick(PointerEventData eventData)
    {
        rawParent.GetComponent<TP_UP_Down>().toolsOn = string.Empty;
        PlayerPrefs.SetString(parentName, string.Empty);
        rawParent.GetComponent<TP_UP_Down>().UpDownByWeight(0.2f);
    }

    // Use this for initialization
    void Start()
    {
        // Cached once, so the pref key stays the parent's name at Start.
        rawParent = transform.parent;
        parentName = rawParent.name;
    }

}
