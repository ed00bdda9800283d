/*
 * Shows one Worker's stats on a card, with a details tab that opens on hover. Dragging the card
 * hides the worker's head icon and raises drag events for listeners. Setup must be called before
 * the first Update, because Update reads theWorker without checking it for null. Every label is
 * rewritten each frame, so the card follows changes to the worker.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.EventSystems;

public class WorkerDisplayInstance : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IDragHandler, IEndDragHandler
{
	[System.Serializable]
	public class DragEvent : UnityEvent<WorkerDisplayInstance> { }

	public GameObject AdditionalInfoTab;
    public Image WorkerHead;
    public TMP_Text NameLabel;
    public TMP_Text SpeedLabel;
    public TMP_Text DiligenceLabel;
    public TMP_Text WitLabel;
    public TMP_Text CreativityLabel;
    public TMP_Text LevelLabel;
	public TMP_Text XPLabel;
    public TMP_Text SalaryLabel;

	public Worker theWorker { get; private set; }
	private bool isDragging;

	public DragEvent OnDragStart;
	public DragEvent OnDragEnd;

	private void Start()
    {
        // The details tab starts hidden and appears only while the pointer is over the card.
        AdditionalInfoTab.SetActive(false);
    }

    public void OnPointerEnter(PointerEventData eventData)
	{
		AdditionalInfoTab.SetActive(true);
	}

    public void OnPointerExit(PointerEventData eventData)
    {
        AdditionalInfoTab.SetActive(false);
    }

	public void Setup(Worker worker)
	{
		theWorker = worker;
	}

	private void Update()
	{
        // The head icon shows only while the worker is unassigned and not being dragged.
        WorkerHead.gameObject.SetActive(!theWorker.IsAssigned && !isDragging);

        // A worker with no sprite keeps the head's previous sprite.
        if (theWorker.Image != null)
        {
            WorkerHead.sprite = theWorker.Image;
        }

		NameLabel.text = theWorker.Name;
		// Speed 1.25 shows as "125%"; the int cast truncates, not rounds.
		SpeedLabel.text = $"Speed: {(int)(theWorker.Speed * 100)}%";
		DiligenceLabel.text = $"Diligence: {theWorker.Diligence}";
		WitLabel.text = $"Wit: {theWorker.Wit}";
		CreativityLabel.text = $"Creativity: {theWorker.Creativity}";
        LevelLabel.text = $"Level {theWorker.Level}";
        XPLabel.text = $"XP: {theWorker.XP}";
		// "C0" formats the salary as whole currency in the current culture.
		SalaryLabel.text = "Salary: " + theWorker.Salary.ToString("C0");
	}

    public void OnDrag(PointerEventData eventData)
    {
		// OnDrag runs on every pointer move, so OnDragStart fires repeatedly while isDragging
		// stays true.
		OnDragStart.Invoke(this);
		isDragging = true;
	}

    public void OnEndDrag(PointerEventData eventData)
    {
		OnDragEnd.Invoke(this);
		isDragging = false;
	}
}
