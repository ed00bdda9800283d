/*
 * Tracks which location the pointer is over in a static field, which DragWorkerController reads to
 * decide where a dragged worker lands.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LocationDragArea : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Location TheLocation;
    public static Location ActiveLocation; 
    public void OnPointerEnter(PointerEventData eventData)
    {
        ActiveLocation = TheLocation;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        ActiveLocation = null;
    }
}
