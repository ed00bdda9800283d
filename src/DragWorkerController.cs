/*
 * Lets the player drag an unassigned worker from the display list onto a map location. Whenever
 * the list reports an update it subscribes to each display instance's drag events. Drag start
 * records the worker in activeDrag, and drag end assigns it to the location that LocationDragArea
 * tracks under the pointer. Each frame, a cursor image follows the mouse while a drag is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragWorkerController : MonoBehaviour
{
    public Image DragImage;
    public WorkerDisplayList DisplayList;
    public Camera CanvasCamera;
    public AudioSource PickupAudio;
    public AudioSource PlaceAudio;
    private Sprite defaultImage;

    private void Start()
    {
        // Captured before anything changes the sprite, so it holds the scene's original image.
        defaultImage = DragImage.sprite;
        DragImage.gameObject.SetActive(false);
        DisplayList.DisplayListUpdated.AddListener(UpdateCallbacks);
    }

    private void UpdateCallbacks()
    {
        foreach(var display in DisplayList.instances)
        {
            display.OnDragStart.AddListener(OnDragStart);
            display.OnDragEnd.AddListener(OnDragEnd);
        }
    }

    private WorkerDisplayInstance activeDrag;

    private void OnDragStart(WorkerDisplayInstance displayInstance)
    {
        // Only one drag at a time, and a worker already assigned to a location can't be picked up.
        if (activeDrag == null && !displayInstance.theWorker.IsAssigned)
        {
            activeDrag = displayInstance;
            PickupAudio.Play();
        }
    }

    private void OnDragEnd(WorkerDisplayInstance displayInstance)
    {
        // ActiveLocation is set by pointer hover, so the drop lands on whatever location is under
        // the pointer, and only if a worker was picked up and the location has no worker.
        if (activeDrag != null && LocationDragArea.ActiveLocation != null && LocationDragArea.ActiveLocation.AssignedWorker == null)
        {
            LocationDragArea.ActiveLocation.AssignWorker(displayInstance.theWorker);
            PlaceAudio.Play();
        }
        // Cleared even when the drop fails, so releasing away from a free location simply cancels
        // the drag.
        activeDrag = null;
    }

    private void Update()
    {
        var canvasRect = GetComponent<RectTransform>();
        if (activeDrag != null && activeDrag.theWorker.Image != null)
        {
            DragImage.sprite = activeDrag.theWorker.Image;
        }
        else
        {
            DragImage.sprite = defaultImage;
        }
        DragImage.gameObject.SetActive(activeDrag != null);
        // Scales screen pixels to canvas units; with a 1920-wide screen and a 960-wide canvas,
        // mouse x 480 gives x 240.
        var x = canvasRect.rect.width * Input.mousePosition.x / Screen.width;
        var y = canvasRect.rect.height * Input.mousePosition.y / Screen.height;
        DragImage.transform.localPosition = new Vector3(x, y, 0);
    }
}
