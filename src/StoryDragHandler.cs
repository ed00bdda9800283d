/*
 * Moves story cards between the map and the publication slots by drag and drop. Each frame it
 * subscribes to any new card or slot, then moves the cursor image. A map card hides while it is
 * held, and a card dragged out of a slot becomes a new world item. Both kinds of drag end in
 * OnWorldDragEnd.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class StoryDragHandler : MonoBehaviour
{
    
    public Camera TargetCamera;
    public Image DragImage;

    public StoryWorldItem WorldStoryPrefab;

    private StoryWorldItem activeDrag;

    public AudioSource PickupAudio;
    public AudioSource PlaceAudio;

    private List<StoryWorldItem> listeningWorldItems = new List<StoryWorldItem>();
    private List<StoryPublicationSlot> listeningSlotItems = new List<StoryPublicationSlot>();

    private void Update()
    {
        // Destroyed Unity objects compare equal to null, so this prunes cards removed by a drop.
        listeningWorldItems.RemoveAll(item => item == null);

        foreach (var story in Singleton<GameManager>.Instance.AllStories.Where(story => !listeningWorldItems.Contains(story)))
        {
            story.DragStart.AddListener(OnWorldDragStart);
            story.DragEnd.AddListener(OnWorldDragEnd);
            listeningWorldItems.Add(story);
        }

        foreach (var slot in Singleton<GameManager>.Instance.AllStorySlots.Where(slot => !listeningSlotItems.Contains(slot)))
        {
            slot.OnDragStart.AddListener(OnSlotDragStart);
            slot.OnDragEnd.AddListener(OnSlotDragEnd);
            listeningSlotItems.Add(slot);
        }

        DragImage.gameObject.SetActive(activeDrag != null);
        var canvasRect = GetComponent<RectTransform>();
        // Same screen-to-canvas scaling as the worker drag: canvas size over screen size on each
        // axis.
        var x = canvasRect.rect.width * Input.mousePosition.x / Screen.width;
        var y = canvasRect.rect.height * Input.mousePosition.y / Screen.height;
        DragImage.transform.localPosition = new Vector3(x, y, 0);
    }

    private void OnWorldDragStart(StoryWorldItem story)
    {
        // Ignored while another card is held.
        if (activeDrag == null)
        {
            activeDrag = story;
            story.MainVisuals.SetActive(false);
            PickupAudio.Play();
        }
    }

    private void OnWorldDragEnd(StoryWorldItem story)
    {
        // A drop on an empty slot moves the story into that slot and destroys the world item; a
        // drop on a full slot puts the card back on the map like any other drop.
        if (StoryPublicationSlot.ActiveHover != null && StoryPublicationSlot.ActiveHover.ActiveStory == null)
        {
            StoryPublicationSlot.ActiveHover.SetStory(story.theStory);

            Destroy(activeDrag.gameObject);
            PlaceAudio.Play();
        }
        else
        {
            activeDrag.MainVisuals.SetActive(true);

            // Get the position to reset this guy to
            var mouseRay = TargetCamera.ScreenPointToRay(Input.mousePosition);
            // A plane at z 0; where the pointer's ray meets it gives the card's map position.
            var zPlane = new Plane(new Vector3(0, 0, -1), Vector3.zero);
            zPlane.Raycast(mouseRay, out var hitDistance);
            Vector3 hitPoint = mouseRay.GetPoint(hitDistance);

            activeDrag.transform.position = hitPoint;
        }
        activeDrag = null;
    }

    private void OnSlotDragStart(StoryPublicationSlot slot)
    {
        // An empty slot has nothing to drag.
        if (slot.ActiveStory == null)
        {
            return;
        }
        var newInstance = Instantiate(WorldStoryPrefab);
        newInstance.Setup(slot.ActiveStory);
        newInstance.gameObject.SetActive(true);
        newInstance.MainVisuals.SetActive(false);
        activeDrag = newInstance;
        // Clearing returns the story to PendingStories, and SetStory moves it back to
        // ActiveStories if it is dropped on a slot.
        slot.ClearStory();
    }

    private void OnSlotDragEnd(StoryPublicationSlot slot)
    {
        // A slot drag that started empty made no card, so its end is ignored.
        if (activeDrag != null)
        {
            OnWorldDragEnd(activeDrag);
        }
    }
}
