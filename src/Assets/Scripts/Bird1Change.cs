/*
 * On click, adds a readable one-use tool whose name, sprite and read name all equal initToolName.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class Bird1Change : MonoBehaviour,IPointerClickHandler
{
    public string initToolName;

    public void OnPointerClick(PointerEventData eventData)
    {
        Tools.InitTool(initToolName,initToolName,ToolType.CanRead,1,string.Empty,initToolName);
    }

}
