/*
 * On click, destroys close and saves its path as deleted, but only when the MatchFire pref is 6
 * and hejin is active.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CU1RUDoorClose : MonoBehaviour,IPointerClickHandler
{
    public GameObject close;
    public GameObject hejin;

    public void OnPointerClick(PointerEventData eventData)
    {
        // Unity's null check on close is also false once it has been destroyed, so repeat clicks
        // do nothing.
        if (PlayerPrefs.GetInt("MatchFire") == 6 && hejin.activeInHierarchy && close != null)
        {
            Destroy(close);
            // Destroy takes effect at the end of the frame, so close's transform can still be read
            // here.
            GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(close.transform));
        }
    }
 
}
