/*
 * Holds the economy and the story lists and settles them once a week. Stories move from
 * PendingStories to ActiveStories when slotted for publication. DoWeekEnd scores the active
 * stories into money and subscribers, pays wages, shows the results, moves the stories to
 * PublishedStories, weakens the pending ones and empties every publication slot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveManager : Singleton<ObjectiveManager>
{
    public int Currency = 10000;
    public int Subscribers = 100;
    public float SubscriberBonus = 0.5f;
    public float SubscriberRate = 10f;
    public float SubscriberAttrition = 0.1f;

    public int CurrencyEarnedLastWeek { get; private set; }
    public int SubscribersGainedLastWeek { get; private set; }

    public float StoryDegredation = 0.9f;

    public int XP_Per_Story = 100;

    private void Start()
    {
        // Starts the game with five generated workers, which relies on GameManager's WorkerGen
        // being ready by this Start.
        for (int i = 0; i < 5; i++)
        {
            Workers.Add(Singleton<GameManager>.Instance.WorkerGen.Generate());
        }
        PublishScreen.gameObject.SetActive(false);
    }

    private void Update()
    {
        foreach (var worker in Workers)
        {
            // A worker levels at most once per frame; further levels follow on later frames.
            if (worker.CanLevel)
            {
                worker.LevelUp();
            }
        }
    }

    public void SelectStoryForPublication(Story story)
    {
        PendingStories.Remove(story);
        ActiveStories.Add(story);
    }

    public void DoWeekEnd()
    {
        float storyDepth = ActiveStories.Sum(story => story.Depth);
        float storyAppeal = ActiveStories.Sum(story => story.Appeal);
        float storyZeitgeist = ActiveStories.Sum(story => story.Zeitgeist);
        
        // Example: total depth 4, zeitgeist 2, 100 subscribers and bonus 0.5 give (4 + 1) * 100 *
        // 0.5 = 250.
        int currencyEarned = (int)((storyDepth + storyZeitgeist / 2) * Subscribers * SubscriberBonus);
        CurrencyEarnedLastWeek = currencyEarned;
        Currency += currencyEarned;

        // Attrition grows with the subscriber count, so the change can be negative: appeal 1,
        // zeitgeist 0, rate 10, and 200 subscribers at 0.1 give 10 - 20 = -10.
        var newSubs = (int)((storyAppeal + storyZeitgeist / 2) * SubscriberRate - (Subscribers * SubscriberAttrition));
        Subscribers += newSubs;
        SubscribersGainedLastWeek = newSubs;

        // Pay workers
        var totalWages = Workers.Sum(worker => worker.Salary);
        Currency -= totalWages;

        // Shown before the list is emptied, so the screen sums this week's active stories.
        PublishScreen.Show(ActiveStories);
        foreach (var story in ActiveStories)
        {
            story.PublishDate = Singleton<GameManager>.Instance.Now;
            PublishedStories.Add(story);
        }
        ActiveStories.Clear();

        // "Degrade" pending stories
        foreach (var story in PendingStories)
        {
            story.Appeal *= StoryDegredation;
            story.Depth *= StoryDegredation;
            story.Zeitgeist *= StoryDegredation;
        }

        // Clear slots on publication boards
        foreach(var slot in Singleton<GameManager>.Instance.AllStorySlots)
        {
            // Nothing returns to PendingStories here, because ClearStory moves only stories still
            // in ActiveStories, which was already cleared.
            slot.ClearStory();
        }
    }

    public List<Worker> Workers = new List<Worker>();

    public List<Story> PendingStories = new List<Story>();
    public List<Story> ActiveStories = new List<Story>();
    public List<Story> PublishedStories = new List<Story>();

    public PublishScreen PublishScreen;
}
