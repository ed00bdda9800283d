using System;
using System.Collections.Generic;
using System.Linq;
using NameGenToolkit;
using UnityEngine;

/// <summary>
/// Runs the game clock. Time moves at GameSpeed unless something has paused it, opportunities are
/// created at a fixed interval of game time, and the edition is published once a week.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public WorkerGenerator WorkerGen;
    public float GameSpeed = 1f;
    public float GameHoursPerSecond = 1f;
    [Tooltip("in game hours")]
    public float OpportunityInterval = 12f;

    public DateTime Now = new DateTime(2018, 1, 1, 9, 0, 0);
    public DateTime NextPublishTime;

    public List<Location> AllLocations = new List<Location>();
    public List<StoryWorldItem> AllStories = new List<StoryWorldItem>();
    public List<StoryPublicationSlot> AllStorySlots = new List<StoryPublicationSlot>();

    private int pauseCount;
    private DateTime nextOpportunityTime;

    private void Awake()
    {
        // Portraits are handed out afresh each game, before the first worker is generated.
        WorkerGen.Reset();
        NextPublishTime = Now.AddDays(7);
        nextOpportunityTime = Now;
    }

    public void IncrementPauseCount()
    {
        pauseCount++;
    }

    public void DecrementPauseCount()
    {
        pauseCount--;
    }

    private void Update()
    {
        if (pauseCount > 0)
        {
            return;
        }
        Now = Now.AddHours(Time.deltaTime * GameSpeed * GameHoursPerSecond);

        if (Now >= nextOpportunityTime)
        {
            nextOpportunityTime = Now.AddHours(OpportunityInterval);
            var freeLocations = AllLocations.Where(location => location.ActiveOpportunity == null && location.PossibleOpportunities.Count > 0);
            if (freeLocations.Any())
            {
                freeLocations.RandomElement().CreateOpportunity();
            }
        }

        if (Now >= NextPublishTime)
        {
            Singleton<ObjectiveManager>.Instance.DoWeekEnd();
        }
    }
}
