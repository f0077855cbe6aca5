/*
 * On click, copies the name of the tool in use into a static field that BirdEat2ByTool reads.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BirdEat2UsingTool : MonoBehaviour,IPointerClickHandler
{
    public static string usingToolName;

    public void OnPointerClick(PointerEventData eventData)
    {
        usingToolName = Tools.usingTool.name;
    }
 
}
