/*
 * Passes clicks to the door given by SetDoor, which must run first as door starts null.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickToRotate_Stack : MonoBehaviour, IPointerClickHandler
{
    StackRotateDoor door;

    public void SetDoor(StackRotateDoor _door)
    {
        door = _door;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        door.FathersRotateChildren(transform);
    }
}
