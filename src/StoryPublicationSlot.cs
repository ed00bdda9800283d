/*
 * A publication slot that holds at most one story and keeps the objective lists in step: SetStory
 * moves a story from pending to active, and ClearStory moves it back. While the pointer is over
 * it, the slot sits in the static ActiveHover, which StoryDragHandler reads on a drop. Its drag
 * events let that handler act on it.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class StoryPublicationSlot : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IDragHandler, IEndDragHandler
{
    public Story ActiveStory { get; private set; }

    public static StoryPublicationSlot ActiveHover;

    public GameObject DetailsView;
    public GameObject DragPromptText;
    public GameObject StoryImage;

    public TMP_Text HeadlineLabel;
    public TMP_Text BylineLabel;
    public TMP_Text DescriptionLabel;
    public TMP_Text DepthLabel;
    public TMP_Text AppealLabel;
    public TMP_Text ZeitgeistLabel;

    public DragEvent OnDragStart;
    public DragEvent OnDragEnd;

    private void Start()
    {
        DetailsView.SetActive(false);
        // Registering lets DoWeekEnd clear every slot and lets StoryDragHandler subscribe to the
        // slot's events.
        Singleton<GameManager>.Instance.AllStorySlots.Add(this);
    }

    public void SetStory(Story story)
    {
        ActiveStory = story;
        Singleton<ObjectiveManager>.Instance.PendingStories.Remove(story);
        Singleton<ObjectiveManager>.Instance.ActiveStories.Add(story);
    }

    public void ClearStory()
    {
        // Only a story still counted as active moves back; after a week end the list is already
        // empty, so the story simply leaves the slot.
        if (Singleton<ObjectiveManager>.Instance.ActiveStories.Contains(ActiveStory))
        {
            Singleton<ObjectiveManager>.Instance.PendingStories.Add(ActiveStory);
            Singleton<ObjectiveManager>.Instance.ActiveStories.Remove(ActiveStory);
        }
        ActiveStory = null;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (ActiveStory != null)
        {
            DetailsView.SetActive(true);
        }

        ActiveHover = this;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        DetailsView.SetActive(false);
        ActiveHover = null;
    }

    /// <summary>
    /// With a story, the card and its labels show; without one, only the drag prompt does.
    /// </summary>
    private void Update()
    {
        if (ActiveStory != null)
        {
            HeadlineLabel.text = ActiveStory.Headline;
            BylineLabel.text = ActiveStory.Byline;
            DescriptionLabel.text = ActiveStory.Description;

            DepthLabel.text = "Depth: " + ActiveStory.Depth;
            AppealLabel.text = "Appeal: " + ActiveStory.Appeal;
            ZeitgeistLabel.text = "Zeitgeist: " + ActiveStory.Zeitgeist;

            StoryImage.SetActive(true);
            DragPromptText.SetActive(false);
        }
        else
        {
            StoryImage.SetActive(false);
            DragPromptText.SetActive(true);
        }
    }

    [System.Serializable]
    public class DragEvent : UnityEngine.Events.UnityEvent<StoryPublicationSlot>
    {
    }

    /// <summary>
    /// OnDrag fires on every pointer move during a drag, so OnDragStart is raised repeatedly; after
    /// the first call the slot is empty and the handler returns early.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        OnDragStart.Invoke(this);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        OnDragEnd.Invoke(this);
    }
}
