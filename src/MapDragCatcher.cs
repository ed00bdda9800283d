/*
 * Reports whether a pointer press on this object is still held; it is set on pointer down and
 * cleared on pointer up.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MapDragCatcher : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool IsValidDrag { get; private set; }
    public void OnPointerDown(PointerEventData eventData)
    {
        IsValidDrag = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        IsValidDrag = false;
    }
}
