/*
 * An inventory slot with a use count. Clicking a slot with uses left selects it in Tools,
 * highlights it, shows its name and moves the reading glass onto it, shown only for CanRead tools.
 * Clicking the selected slot again deselects it. Using it down to zero deselects and empties it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickOnTools : MonoBehaviour, IPointerClickHandler
{
    public int useTimes;
    public string combineName;
    public string readName;
    [HideInInspector]
    public ToolType type;

    public void SetUseTimes(int times)
    {
        useTimes = times;
    }
    public void SetToolType(ToolType t)
    {
        type = t;
    }
    public void DecreaseUseTims()
    {
        useTimes--;
        // Also empties a slot whose count was already zero or below.
        if (useTimes <= 0)
        {
            DestoryTool();
        }
    }
    public void DestoryTool()
    {
        useTimes = 0;
        if (Tools.usingTool == transform)
        {
            Tools.instance.UnUsingTools();
        }
        if (transform.childCount > 0)
        {
            Destroy(transform.GetChild(0).gameObject);
        }
        // The slot keeps its place under Tools but loses its name and its first child.
        name = "EmptyTool";
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (useTimes <= 0)
        {
            return;
        }
        if (Tools.usingTool == transform)
        {
            Tools.instance.UnUsingTools();
            return;
        }
        Tools.UnactiveToolsIma();
        Tools.usingTool = transform;
        GetComponent<Image>().sprite = Tools.instance.activingIma;
        Tools.instance.ShowToolName(name);
        Tools.instance.readingGlass.gameObject.SetActive(type == ToolType.CanRead);
        Tools.instance.readingGlass.position = transform.position;
    }
}
