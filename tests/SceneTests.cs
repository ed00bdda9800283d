/*
 * Drives a whole game scene through the player's text commands and checks what the screen shows.
 * xUnit makes a new instance for each test, so the constructor points Player.Out at a fresh
 * writer, rebuilds the scene with Scene.Build and runs two frames before any command. Run clears
 * that writer, executes commands in order and returns what they wrote: sound cues as "♪ name"
 * lines, and errors. Shown reads the "look" listing for one object's line. Tests also read and set
 * game state directly through the GameManager and ObjectiveManager singletons.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The jobs, on the scene that the start builds, driven by the player's commands.</summary>
public class SceneTests
{
    private readonly StringWriter output = new StringWriter();
    private static GameManager Game => Singleton<GameManager>.Instance;
    private static ObjectiveManager Objectives => Singleton<ObjectiveManager>.Instance;

    public SceneTests()
    {
        Player.Out = output;
        Scene.Build();
        // The first frame makes the staff cards, the second shows them.
        Player.Frame();
        Player.Frame();
    }

    /// <summary>Runs the commands and returns what they wrote.</summary>
    private string Run(params string[] commands)
    {
        // Only Run clears the writer, so anything written while the constructor ran stays in it
        // until the first Run.
        output.GetStringBuilder().Clear();
        foreach (var command in commands)
        {
            Player.Execute(command);
        }
        return output.ToString().Trim();
    }

    /// <summary>What the screen shows at the first object that the path names, as the player finds it, or null.</summary>
    private string Shown(string path)
    {
        // Each path segment is escaped, and any levels may sit between segments. "Canvas/Day"
        // matches both "Canvas/Day: " and "Canvas/Panel/Day: ". The match must start a line or
        // follow a slash, so "Day" never matches "Today: ".
        var pattern = new Regex("(^|/)" + string.Join("/(.*/)?", path.Split('/').Select(Regex.Escape)) + ": ");
        var line = Run("look").Split('\n').FirstOrDefault(pattern.IsMatch);
        // The shown text is whatever follows the first ": " on that line.
        return line?.Substring(line.IndexOf(": ") + 2);
    }

    /// <summary>
    /// First throws if every location is idle or already staffed, so tests call this only when an
    /// unstaffed opportunity exists.
    /// </summary>
    private static Location Busy() => Game.AllLocations.First(location => location.ActiveOpportunity != null && location.AssignedWorker == null);

    /// <summary>Drags the card onto a location with an opportunity and no reporter, and returns the location.</summary>
    private Location Assign(int card)
    {
        var location = Busy();
        // "#n" picks the nth object named Card(Clone), counting from 1; at 477, card 3 shows
        // workers[2].
        Run($"drag Card(Clone)#{card} {location.name}/DragArea");
        return location;
    }

    [Fact]
    public void ClockShowsDayAndHourAndRunsAtTheSpeedSlidersRate()
    {
        Assert.Equal(new System.DateTime(2018, 1, 1).ToLongDateString(), Shown("Canvas/Day"));
        Assert.Equal("Monday, 9 AM", Shown("Canvas/Hour"));
        Run("wait 1");
        Assert.Equal("Monday, 10 AM", Shown("Canvas/Hour"));
        // At the default speed, "wait 1" moved the clock one hour. At speed 3 the same wait moves
        // it three hours, from 10 AM to 1 PM.
        Run("slide Speed 3", "wait 1");
        Assert.Equal("Monday, 1 PM", Shown("Canvas/Hour"));
    }

    [Fact]
    public void NextEditionCountsDownTheWeek()
    {
        Assert.Equal("slider 1.00", Shown("NextEdition"));
        // At speed 10, "wait 8.4" covers 84 hours; the slider halving implies a 168-hour week.
        Run("slide Speed 10", "wait 8.4");
        Assert.Equal("slider 0.50", Shown("NextEdition"));
    }

    [Fact]
    public void OpportunitiesAppearAtTheIntervalAndExpireAfterTheirDuration()
    {
        // Building the scene placed the first opportunity, and its sound is still in the writer.
        Assert.Equal("♪ NewOpportunity", output.ToString().Trim());
        var first = Busy();
        // 18 hours: it expires before the third opportunity is due, so nothing replaces it.
        first.ActiveOpportunity.Duration = 0.75f;
        Assert.Equal("♪ NewOpportunity", Run("slide Speed 10", "wait 1.3"));
        Assert.Equal(2, Game.AllLocations.Count(location => location.ActiveOpportunity != null));
        // After 13 of its 18 hours, 5 remain, and 5 / 18 ≈ 0.28 is the fill shown.
        Assert.Equal("image none, fill 0.28", Shown(first.name + "/Duration"));
        // Six more hours make 19, past the 18-hour duration, so the opportunity and its bar are
        // gone.
        Run("wait 0.6");
        Assert.Null(first.ActiveOpportunity);
        Assert.Null(Shown(first.name + "/Duration"));
    }

    [Fact]
    public void DetailsPopUpTogglesAndOnlyOneIsOpen()
    {
        Run("slide Speed 10", "wait 1.3");
        var first = Busy();
        var second = Game.AllLocations.Last(location => location.ActiveOpportunity != null);
        Assert.Contains("♪ Show", Run($"click {first.name}/DetailsButton"));
        var opportunity = first.ActiveOpportunity;
        Assert.Equal(opportunity.DisplayName, Shown(first.name + "/View/Name"));
        Assert.Equal("Depth: " + opportunity.Depth, Shown(first.name + "/View/Depth"));
        Assert.Equal("Appeal: " + opportunity.Appeal, Shown(first.name + "/View/Appeal"));
        Assert.Equal("Zeitgeist: " + opportunity.Zeitgeist, Shown(first.name + "/View/Zeitgeist"));
        // Opening the second location's details closes the first one's view.
        Run($"click {second.name}/DetailsButton");
        Assert.Null(Shown(first.name + "/View/Name"));
        Assert.Contains("♪ Hide", Run($"click {second.name}/DetailsButton"));
        // A second click on the same button hides the view, and no View/Name is left anywhere.
        Assert.Null(Shown("View/Name"));
    }

    [Fact]
    public void StaffListShowsFiveReportersWithTheirInfoOnHover()
    {
        var workers = Objectives.Workers;
        // The card names, in listing order, match the order of Workers.
        Assert.Equal(workers.Select(worker => worker.Name), Run("look").Split('\n').Where(l => l.Contains("Card(Clone)/Name")).Select(l => l.Split(": ")[1]));
        Assert.Equal(5, workers.Select(worker => worker.Image).Distinct().Count());
        Assert.Null(Shown("Info/Speed"));
        Run("hover Card(Clone)#3");
        // Speed is shown as a truncated percentage, so a speed of 1.2 reads "Speed: 120%".
        Assert.Equal($"Speed: {(int)(workers[2].Speed * 100)}%", Shown("Info/Speed"));
        Assert.Equal("Salary: " + workers[2].Salary.ToString("C0"), Shown("Info/Salary"));
        // Hovering any other object hides the info panel.
        Run("hover Money");
        Assert.Null(Shown("Info/Speed"));
    }

    [Fact]
    public void DraggingACardAssignsTheReporterOnce()
    {
        var worker = Objectives.Workers[0];
        var location = Busy();
        Assert.Equal("♪ WorkerPickup\n♪ WorkerPlace", Run($"drag Card(Clone)#1 {location.name}/DragArea"));
        Assert.Same(worker, location.AssignedWorker);
        Assert.Equal($"image {worker.Image.name}, fill 1.00", Shown(location.name + "/WorkerHead"));
        Assert.Null(Shown(location.name + "/Prompt"));
        Run("slide Speed 10", "wait 1.3");
        // Thirteen hours later, dragging the same card onto another open location plays no sound,
        // and the reporter stays at just one location.
        Assert.Equal("", Run($"drag Card(Clone)#1 {Busy().name}/DragArea"));
        Assert.Single(Game.AllLocations, l => l.AssignedWorker == worker);
    }

    [Fact]
    public void WorkMakesAStoryBesideTheLocationAndGivesXP()
    {
        var worker = Objectives.Workers[0];
        int level = worker.Level;
        // The XP is set one story short of the next level, so the story's XP exactly reaches it
        // and the new level starts at 0.
        worker.XP = level * Worker.XP_PER_LEVEL - Objectives.XP_Per_Story;
        var location = Assign(1);
        var opportunity = location.ActiveOpportunity;
        // A non-repeatable opportunity is removed from its location's list once its story is made.
        opportunity.Repeatable = false;
        Assert.Contains("♪ StoryCreated", Run("slide Speed 10", "wait 8.5"));
        // The story appears 5 units below the location.
        Assert.Equal("at " + (location.transform.position + new Vector3(0, -5, 0)), Shown("Story(Clone)"));
        Assert.Equal(opportunity.Headline, Shown("Story(Clone)/Headline"));
        Assert.Equal((level + 1, 0), (worker.Level, worker.XP));
        Assert.DoesNotContain(opportunity, location.PossibleOpportunities);
    }

    [Fact]
    public void StoriesMoveIntoSlotsBetweenSlotsAndBackOntoTheMap()
    {
        Assign(1);
        Run("slide Speed 10", "wait 8.5");
        var story = Objectives.PendingStories.Single();
        // Dropping the story on a slot moves it from pending to active and takes it off the map.
        Assert.Contains("♪ StoryPickup\n♪ StoryPlace", Run("drag Story(Clone) Slot1"));
        Assert.Equal(story, Objectives.ActiveStories.Single());
        Assert.Null(Shown("Story(Clone)"));
        Run("hover Money", "hover Slot1");
        Assert.Equal(story.Headline, Shown("Slot1/Headline"));
        Run("drag Slot1 Slot2");
        // Moving the story from Slot1 to Slot2 leaves Slot1 empty, so its prompt returns.
        Assert.Equal("Drag a story here", Shown("Slot1/Prompt"));
        Assert.Null(Shown("Slot2/Prompt"));
        // "wait 0.02" is one frame. The pointer at 600, 450 is halfway from the centre to the
        // top-right corner of the 800 by 600 screen.
        Run("mouse 600 450", "drag Slot2 Map", "wait 0.02");
        Assert.Equal(story, Objectives.PendingStories.Single());
        // The y offset of 5 becomes 6.67 on x after scaling by the 4:3 aspect.
        Assert.Equal("at (6.67, 5.00, 0.00)", Shown("Story(Clone)"));
        Assert.Equal(story.Headline, Shown("Story(Clone)/Headline"));
    }

    [Fact]
    public void WeekEndPublishesPaysAndDegradesTheRest()
    {
        Run("slide Speed 10", "wait 1.3");
        Assign(1);
        Assign(2);
        // Both stories are dragged onto Slot1, but only one becomes active; the other stays
        // pending on the map.
        Run("wait 8.5", "drag Story(Clone) Slot1", "drag Story(Clone) Slot1");
        var published = Objectives.ActiveStories.Single();
        var pending = Objectives.PendingStories.Single();
        Assert.Equal(pending.Headline, Shown("Story(Clone)/Headline"));
        float pendingDepth = pending.Depth;
        int money = Objectives.Currency;
        int subscribers = Objectives.Subscribers;
        int wages = Objectives.Workers.Sum(worker => worker.Salary);
        // These mirror the game's week-end formulas, truncated to int as the game shows them.
        // Depth, Appeal and Zeitgeist come from the published story, scaled by the subscribers
        // counted before the week ends.
        int earned = (int)((published.Depth + published.Zeitgeist / 2) * subscribers * 0.5f);
        int newSubscribers = (int)((published.Appeal + published.Zeitgeist / 2) * 10 - subscribers * 0.1f);

        // 200 more hours at speed 50 carry the clock past the week's end, so the publish screen
        // opens.
        Run("slide Speed 50", "wait 4");
        Assert.Equal(earned.ToString("C0"), Shown("PublishScreen/Earnings"));
        Assert.Equal("-" + wages.ToString("C0"), Shown("PublishScreen/Salaries"));
        Assert.Equal(newSubscribers.ToString(), Shown("PublishScreen/NewSubs"));
        Assert.Equal(published.Depth.ToString("0.0"), Shown("PublishScreen/TotalDepth"));
        Assert.Equal(published.Headline, Shown("PublishScreen/Story1/Headline"));
        Assert.Null(Shown("PublishScreen/Story2/Headline"));
        Assert.Equal((money + earned - wages, subscribers + newSubscribers), (Objectives.Currency, Objectives.Subscribers));
        // A story left unpublished loses a tenth of its depth.
        Assert.Equal(pendingDepth * 0.9f, pending.Depth, 4);
        Assert.Equal("Drag a story here", Shown("Slot1/Prompt"));

        var publishedAt = Game.Now;
        Run("wait 1");
        // While the publish screen is open the clock stands still; Continue closes the screen and
        // starts it again.
        Assert.Equal(publishedAt, Game.Now);
        Run("click Continue", "wait 1");
        Assert.Null(Shown("PublishScreen/Continue"));
        Assert.True(Game.Now > publishedAt);
        Assert.Null(Shown("GameOver/Text"));
    }

    [Fact]
    public void GameEndsWhenMoneyRunsOut()
    {
        // With 1 in the bank, the week's wages cannot be paid, and Continue leads to the game-over
        // text.
        Objectives.Currency = 1;
        Run("slide Speed 50", "wait 4", "click Continue");
        Assert.Equal("The paper has folded.", Shown("GameOver/Text"));
        var end = Game.Now;
        Run("wait 1");
        // After the paper folds, the clock no longer moves.
        Assert.Equal(end, Game.Now);
    }

    [Fact]
    public void MoneyAndSubscribersAreShown()
    {
        Objectives.Currency = 1234;
        Objectives.Subscribers = 56;
        // The labels update on the next frame.
        Run("wait 0.02");
        Assert.Equal(1234.ToString("C0"), Shown("Canvas/Money"));
        Assert.Equal("56", Shown("Canvas/Subscribers"));
    }

    [Fact]
    public void ButtonsClickWithASoundOnlyWhenInteractable()
    {
        var idle = Game.AllLocations.First(location => location.ActiveOpportunity == null);
        // An idle location's details button is not interactable, so a click makes no sound.
        Assert.Equal("", Run($"click {idle.name}/DetailsButton"));
        Assert.EndsWith("♪ Managers", Run($"click {Busy().name}/DetailsButton"));
    }

    [Fact]
    public void AmbientVolumeFollowsTheCameraZoom()
    {
        var ambience = Object.FindObjectOfType<VolumeFromZoom>();
        var source = ambience.GetComponent<AudioSource>();
        // The ambience starts at half volume and falls to 0 once the camera zooms out to size 25.
        Assert.Equal(0.5f, source.volume);
        ambience.TargetCamera.orthographicSize = 25;
        Run("wait 0.02");
        Assert.Equal(0f, source.volume);
    }

    private class DragProbe : MonoBehaviour, IDragHandler
    {
        public bool SawValidDrag;
        /// <summary>
        /// Reads the catcher's flag while the drag is still in progress.
        /// </summary>
        public void OnDrag(PointerEventData eventData) => SawValidDrag = FindObjectOfType<MapDragCatcher>().IsValidDrag;
    }

    [Fact]
    public void MapDragCatcherHoldsADragBetweenPressAndRelease()
    {
        var catcher = Object.FindObjectOfType<MapDragCatcher>();
        var probe = new GameObject("Probe");
        // The probe is placed under the catcher's transform, so the drag starts on the catcher's
        // child.
        probe.transform.SetParent(catcher.transform);
        var drag = probe.AddComponent<DragProbe>();
        Run("drag Probe Money");
        Assert.True(drag.SawValidDrag);
        // After the drag is released, the flag is false again.
        Assert.False(catcher.IsValidDrag);
    }

    [Fact]
    public void BadCommandsAndUnknownObjectsGetOneLineOfError()
    {
        // Each failing command gives one error line, and later commands still run.
        Assert.Equal("error: unknown command: fly\nerror: no active object Nowhere", Run("fly", "click Nowhere"));
    }
}
