/*
 * Clicking adds the object to the inventory as a one-use tool of its name, then records it as
 * deleted and saves the inventory.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PickUpTool : MonoBehaviour, IPointerClickHandler
{
    public ToolType type;

    public void OnPointerClick(PointerEventData eventData)
    {
        PickupDo();
    }
    public void PickupDo()
    {
        Tools.InitTool(name, name, type, 1, string.Empty, name);
        Destroy(gameObject);
        GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(transform));
        GameSave.instance.SaveTools();
    }
}
