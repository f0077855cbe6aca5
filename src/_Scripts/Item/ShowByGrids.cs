/*
 * On click, swaps the first fire pair that still exists. It activates the unsuffixed object,
 * deactivates its doubled partner, records both changes in GameSave and sets "wood" to 1, 2 or 3.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ShowByGrids : MonoBehaviour, IPointerClickHandler
{
    public GameObject fire1;
    public GameObject fire11;
    public GameObject fire2;
    public GameObject fire22;
    public GameObject fire3;
    public GameObject fire33;
    public void OnPointerClick(PointerEventData eventData)
    {
        
        // Unity's null check skips destroyed fire objects; if all three are gone, the click does
        // nothing.
        if (fire1 != null)
        {
            SH(fire1, fire11);
            PlayerPrefs.SetInt("wood", 1);
        }else if (fire2 != null)
        {
            SH(fire2, fire22);
            PlayerPrefs.SetInt("wood", 2);
        }
        else if (fire3 != null)
        {
            SH(fire3,fire33);
            PlayerPrefs.SetInt("wood", 3);
        }
    }

    void SH(GameObject show, GameObject hide)
    {
        show.SetActive(true);
        hide.SetActive(false);
        GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(show.transform));
        GameSave.instance.SaveSetFalse(GameSave.GetEntirePath(hide.transform));
    }
}
