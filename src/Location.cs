/*
 * A map location with at most one active opportunity and one assigned worker, both timed against
 * GameManager's game clock. CreateOpportunity starts the expiry timer and AssignWorker starts the
 * work timer. Each frame, Update checks both timers: expiry clears the location, while finished
 * work turns the opportunity into a story, spawns a card for it and awards the worker XP.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NameGenToolkit;

public class Location : MonoBehaviour
{
    public StoryWorldItem StoryPrefab;
    public WorldspaceDetailsView DetailsView;
    public AudioSource NewOpportunityAudio;
    public AudioSource StoryCreatedAudio;

    public List<Opportunity> PossibleOpportunities = new List<Opportunity>();
    [HideInInspector]
    public Opportunity ActiveOpportunity;
    private DateTime ActiveOpportunityStartTime;
    [HideInInspector]
    public Worker AssignedWorker;
    private DateTime WorkerStartTime;
    public Image WorkerHead;
    private Sprite defaultSprite;
    public GameObject PromptText;

    /// <summary>
    /// Fraction of the opportunity's lifetime left, from 1 down to 0, and full when there is none.
    /// Duration is in days, so 7 days is 604800 seconds, and after 3.5 game days the result is 0.5.
    /// </summary>
    public float OpportunityTimeRemaining
    {
        get
        {
            if (ActiveOpportunity == null)
            {
                return 1.0f;
            }
            var targetDelta = ActiveOpportunity.Duration * 24 * 60 * 60;
            var actualDelta = (Singleton<GameManager>.Instance.Now - ActiveOpportunityStartTime).TotalSeconds;
            return Mathf.Clamp01(1 - (float)actualDelta / targetDelta);
        }
    }
    
    /// <summary>
    /// Fraction of the work done since assignment, clamped to 0..1, measured against WorkTime days
    /// adjusted by the worker's Speed.
    /// </summary>
    public float WorkProgress
    {
        get
        {
            if (ActiveOpportunity == null || AssignedWorker == null)
            {
                return 0f;
            }
            var targetDelta = ActiveOpportunity.WorkTime * 24 * 60 * 60 * ( 1/ AssignedWorker.Speed);
            var actualDelta = (Singleton<GameManager>.Instance.Now - WorkerStartTime).TotalSeconds;
            return Mathf.Clamp01((float)actualDelta / targetDelta);
        }
    }

    private void Start()
    {
        Singleton<GameManager>.Instance.AllLocations.Add(this);
        defaultSprite = WorkerHead.sprite;
    }

    public void CreateOpportunity()
    {
        // Replaces any current opportunity and restarts the expiry timer; an assigned worker stays
        // in place.
        ActiveOpportunity = PossibleOpportunities.RandomElement();
        ActiveOpportunityStartTime = Singleton<GameManager>.Instance.Now;
        NewOpportunityAudio.Play();
    }

    public void AssignWorker(Worker worker)
    {
        // Without an active opportunity the call does nothing, so the worker stays free.
        if (ActiveOpportunity == null)
        {
            return;
        }

        AssignedWorker = worker;
        WorkerStartTime = Singleton<GameManager>.Instance.Now;
    }

    private void Update()
    {
        // Expiry drops the opportunity and releases the worker without producing a story.
        if (OpportunityTimeRemaining <= 0)
        {
            ActiveOpportunity = null;
            AssignedWorker = null;
            DetailsView.Hide();
        }
        // Checked after expiry, so if both happen in one frame the expiry wins, because
        // WorkProgress then reads 0.
        if (WorkProgress >= 1f)
        {
            // Opportunity completed
            var newStory = ActiveOpportunity.GenerateStory(AssignedWorker);
            Singleton<ObjectiveManager>.Instance.PendingStories.Add(newStory);
            var sWorld = Instantiate(StoryPrefab);
            sWorld.Setup(newStory);
            sWorld.transform.position = this.transform.position + new Vector3(0, -5f, 0);
            // Removing a non-repeatable opportunity keeps CreateOpportunity from picking it again.
            if (!ActiveOpportunity.Repeatable)
            {
                PossibleOpportunities.Remove(ActiveOpportunity);
            }
            
            AssignedWorker.XP += Singleton<ObjectiveManager>.Instance.XP_Per_Story;

            ActiveOpportunity = null;
            AssignedWorker = null;
            DetailsView.Hide();
            StoryCreatedAudio.Play();
        }

        // The head portrait shows only while a worker is assigned, and falls back to the scene
        // sprite if that worker has no image.
        WorkerHead.gameObject.SetActive(AssignedWorker != null);
        if (AssignedWorker != null && AssignedWorker.Image != null)
        {
            WorkerHead.sprite = AssignedWorker.Image;
        }
        else
        {
            WorkerHead.sprite = defaultSprite;
        }

        PromptText.SetActive(AssignedWorker == null);
    }
}
