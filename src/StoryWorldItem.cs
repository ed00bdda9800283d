/*
 * Shows one Story on a draggable card, registers the card in GameManager.AllStories while it is
 * enabled, and relays drag events to listeners. Setup supplies the story, and Update copies the
 * story's fields into the labels every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.EventSystems;

public class StoryWorldItem : MonoBehaviour, IDragHandler, IEndDragHandler
{
	[System.Serializable]
	public class DragEvent : UnityEvent<StoryWorldItem> { }

	public GameObject MainVisuals;
	public TMP_Text HeadlineLabel;
	public TMP_Text BylineLabel;
	public TMP_Text DescriptionLabel;
	public TMP_Text DepthLabel;
	public TMP_Text AppealLabel;
	public TMP_Text ZeitgeistLabel;
	public Story theStory { get; private set; }

	public DragEvent DragStart;
	public DragEvent DragEnd;

	private void OnEnable()
	{
		// The Contains check stops a card that is re-enabled from being listed twice.
		if (!Singleton<GameManager>.Instance.AllStories.Contains(this))
		{
			Singleton<GameManager>.Instance.AllStories.Add(this);
		}
	}

	private void OnDisable()
	{
		// The truthiness check skips removal when no live GameManager exists, for example if it is
		// null or already destroyed.
		if (Singleton<GameManager>.Instance)
		{
			Singleton<GameManager>.Instance.AllStories.Remove(this);
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		// IDragHandler calls OnDrag on every pointer move during a drag, so DragStart fires many
		// times in one drag, not once.
		DragStart.Invoke(this);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		DragEnd.Invoke(this);
	}

	public void Setup(Story story)
	{
		theStory = story;
	}

	private void Update()
	{
		// Until Setup is called, the labels keep whatever text they had before.
		if (theStory != null)
		{
			HeadlineLabel.text = theStory.Headline;
			BylineLabel.text = theStory.Byline;
			DescriptionLabel.text = theStory.Description;
			DepthLabel.text = $"Depth: {theStory.Depth}";
			AppealLabel.text = $"Appeal: {theStory.Appeal}";
			ZeitgeistLabel.text = $"Zeitgeist: {theStory.Zeitgeist}";
		}
	}
}
