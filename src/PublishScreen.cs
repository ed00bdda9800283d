/*
 * A weekly results screen that ObjectiveManager.DoWeekEnd opens through Show. Show fills the
 * summary labels from the manager's last-week figures and the given stories, fills one display
 * slot per story, and moves GameManager's next publish time on by a week. Continue closes the
 * screen, and opens the game-end screen if money has run out.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PublishScreen : MonoBehaviour
{
    public List<PublishScreenStorySlot> DisplaySlots = new List<PublishScreenStorySlot>();
    
    public Button ContinueButton;

    public TMP_Text EarningsLabel;
    public TMP_Text SalariesLabel;
    public TMP_Text NewSubsLabel;
    public TMP_Text TotalDepthLabel;
    public TMP_Text TotalAppealLabel;
    public TMP_Text TotalZeitgeistLabel;

    public GameObject GameEndScreen;

    private void Start()
    {
        ContinueButton.onClick.AddListener(OnContinue);
    }

    public void Show(List<Story> stories)
    {
        gameObject.SetActive(true);

        EarningsLabel.text = Singleton<ObjectiveManager>.Instance.CurrencyEarnedLastWeek.ToString("C0");
        // Recomputed from current salaries, the same sum DoWeekEnd has just deducted.
        SalariesLabel.text = "-" + Singleton<ObjectiveManager>.Instance.Workers.Sum(worker => worker.Salary).ToString("C0");
        NewSubsLabel.text = Singleton<ObjectiveManager>.Instance.SubscribersGainedLastWeek.ToString();
        TotalDepthLabel.text = stories.Sum(story => story.Depth).ToString("0.0");
        TotalAppealLabel.text = stories.Sum(story => story.Appeal).ToString("0.0");
        TotalZeitgeistLabel.text = stories.Sum(story => story.Zeitgeist).ToString("0.0");

        foreach (var slot in DisplaySlots)
        {
            slot.gameObject.SetActive(false);
        }

        // Stories beyond the slot count are not shown, and unused slots stay hidden.
        for (int i = 0; i < DisplaySlots.Count && i < stories.Count; i++)
        {
            DisplaySlots[i].Setup(stories[i]);
            DisplaySlots[i].gameObject.SetActive(true);
        }

        // Advances from the scheduled time rather than the current time, so publications stay
        // seven game days apart.
        Singleton<GameManager>.Instance.NextPublishTime = Singleton<GameManager>.Instance.NextPublishTime.AddDays(7);
    }

    private void OnContinue()
    {
        gameObject.SetActive(false);

        if (Singleton<ObjectiveManager>.Instance.Currency <= 0)
        {
            GameEndScreen.SetActive(true);
        }
    }
}
