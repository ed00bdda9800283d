using System;
using System.Linq;
using NameGenToolkit;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start. It does the engine's part and no more: builds the game's scene from the scripts'
/// classes, wires their fields as the scene file would, and hands over to the stand-in's player.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        Player.Run(Console.In);
    }
}

public static class Scene
{
    /// <summary>
    /// Replaces the scene with a new one. The roots are built inactive and activated at the end, so
    /// that Awake and OnEnable see their fields wired, as when a scene loads.
    /// </summary>
    public static void Build()
    {
        Player.Clear();
        var prefabs = Root("Prefabs");
        var story = Child<StoryWorldItem>(prefabs, "Story");
        story.MainVisuals = Child(story.gameObject, "Visuals");
        Labels(story, story.MainVisuals, "Headline", "Byline", "Description", "Depth", "Appeal", "Zeitgeist");

        var mainCamera = Root("MainCamera");
        mainCamera.transform.position = new Vector3(0, 0, -10);
        var camera = mainCamera.AddComponent<Camera>();
        camera.orthographicSize = 10;
        var ambience = mainCamera.AddComponent<VolumeFromZoom>();
        ambience.MinZoom = 5;
        ambience.MaxZoom = 15;
        ambience.InvertVolume = true;
        ambience.TargetCamera = camera;

        var managers = Root("Managers");
        var workerGen = managers.AddComponent<GameManager>().WorkerGen = ScriptableObject.CreateInstance<WorkerGenerator>();
        workerGen.Sprites.AddRange(Enumerable.Range(1, 6).Select(i => new Sprite { name = "Portrait" + i }));
        var names = ScriptableObject.CreateInstance<Stapler>();
        names.Sources.Add(Syllables(4, 7));
        names.Sources.Add(Syllables(5, 8));
        workerGen.NameGen = names;
        var objectives = managers.AddComponent<ObjectiveManager>();
        managers.AddComponent<ButtonClickSFX>();

        var map = Root("Map");
        map.AddComponent<MapDragCatcher>();
        Location(map, "Location1", new Vector3(-8, 5, 0), story,
            Opportunity("CouncilMeeting", "Council Splits Over Bridge Budget", "Councillors argue late into the night over who pays for the bridge.", 3, 1, 2, StoryTag.Politics),
            Opportunity("MayorsExpenses", "Mayor Billed City For Yacht", "Receipts show the mayor's cruise was paid from the roads fund.", 2, 3, 3, StoryTag.Politics, false));
        Location(map, "Location2", new Vector3(0, -3, 0), story,
            Opportunity("DockStrike", "Dockers Walk Out Over Pay", "Ships wait offshore as the harbour falls silent.", 2, 2, 3, StoryTag.Business),
            Opportunity("SmugglingRing", "Police Raid Harbour Warehouse", "Crates of fake watches were found behind the fish market.", 3, 2, 1, StoryTag.Crime, false));
        Location(map, "Location3", new Vector3(8, 4, 0), story,
            Opportunity("CupFinal", "Underdogs Lift The Cup", "A goal in the last minute sends the city into the streets.", 1, 3, 2, StoryTag.Sport),
            Opportunity("SummerConcert", "Thousands Dance In The Rain", "The open-air concert went on through a storm.", 1, 2, 3, StoryTag.Culture, false));

        var canvas = Root("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.GetComponent<RectTransform>().rect = new Rect(0, 0, Screen.width, Screen.height);
        Child<CurrencyDisplay>(canvas, "Money");
        Child<SubscribersDisplay>(canvas, "Subscribers");
        Child<TimeDisplayDay>(canvas, "Day");
        Child<TimeDisplayHour>(canvas, "Hour");
        Child<TimeUntilNextPublish>(canvas, "NextEdition");
        Child<GameSpeedSlider>(canvas, "Speed").GetComponent<Slider>().value = 1;

        var list = Child<WorkerDisplayList>(Child<ScrollRectModifier>(canvas, "Staff").gameObject, "List");
        var card = list.WorkerDisplayPrefab = Child<WorkerDisplayInstance>(list.gameObject, "Card");
        card.WorkerHead = Child<Image>(card.gameObject, "Head");
        card.NameLabel = Label(card.gameObject, "Name");
        card.AdditionalInfoTab = Child(card.gameObject, "Info");
        Labels(card, card.AdditionalInfoTab, "Speed", "Diligence", "Wit", "Creativity", "Level", "XP", "Salary");

        var edition = Child(canvas, "Edition");
        for (int i = 1; i <= 3; i++)
        {
            var slot = Child<StoryPublicationSlot>(edition, "Slot" + i);
            slot.StoryImage = Child<Image>(slot.gameObject, "StoryImage").gameObject;
            slot.DragPromptText = Label(slot.gameObject, "Prompt", "Drag a story here").gameObject;
            slot.DetailsView = Child(slot.gameObject, "Details");
            Labels(slot, slot.DetailsView, "Headline", "Byline", "Description", "Depth", "Appeal", "Zeitgeist");
        }

        var workerDrag = canvas.AddComponent<DragWorkerController>();
        workerDrag.DragImage = Child<Image>(canvas, "WorkerDrag");
        workerDrag.DisplayList = list;
        workerDrag.CanvasCamera = camera;
        workerDrag.PickupAudio = Child<AudioSource>(canvas, "WorkerPickup");
        workerDrag.PlaceAudio = Child<AudioSource>(canvas, "WorkerPlace");
        var storyDrag = canvas.AddComponent<StoryDragHandler>();
        storyDrag.DragImage = Child<Image>(canvas, "StoryDrag");
        storyDrag.TargetCamera = camera;
        storyDrag.WorldStoryPrefab = story;
        storyDrag.PickupAudio = Child<AudioSource>(canvas, "StoryPickup");
        storyDrag.PlaceAudio = Child<AudioSource>(canvas, "StoryPlace");

        var publish = objectives.PublishScreen = Child<PublishScreen>(canvas, "PublishScreen");
        publish.gameObject.AddComponent<PauseGameWhileEnabled>();
        Labels(publish, publish.gameObject, "Earnings", "Salaries", "NewSubs", "TotalDepth", "TotalAppeal", "TotalZeitgeist");
        for (int i = 1; i <= 3; i++)
        {
            var slot = Child<PublishScreenStorySlot>(publish.gameObject, "Story" + i);
            Labels(slot, slot.gameObject, "Headline", "Byline", "Description");
            publish.DisplaySlots.Add(slot);
        }
        publish.ContinueButton = Child<ButtonClick>(publish.gameObject, "Continue").GetComponent<Button>();
        publish.GameEndScreen = Child<PauseGameWhileEnabled>(canvas, "GameOver").gameObject;
        Label(publish.GameEndScreen, "Text", "The paper has folded.");
        publish.GameEndScreen.SetActive(false);

        foreach (var root in new[] { mainCamera, managers, map, canvas })
        {
            root.SetActive(true);
        }
    }

    private static void Location(GameObject map, string name, Vector3 position, StoryWorldItem storyPrefab, params Opportunity[] opportunities)
    {
        var go = Child(map, name);
        go.transform.localPosition = position;
        var location = go.AddComponent<Location>();
        var detailsView = go.AddComponent<LocationDetailsView>();
        var timer = go.AddComponent<LocationTimerVisuals>();
        var details = location.DetailsView = go.AddComponent<WorldspaceDetailsView>();
        location.StoryPrefab = storyPrefab;
        location.PossibleOpportunities.AddRange(opportunities);

        details.ButtonCanvas = Child<Canvas>(go, "ButtonCanvas");
        details.ShowViewButton = detailsView.ShowViewButton = Child<ButtonClick>(details.ButtonCanvas.gameObject, "DetailsButton").GetComponent<Button>();
        details.DetailsCanvas = Child<Canvas>(go, "DetailsCanvas");
        details.ViewRoot = Child(details.DetailsCanvas.gameObject, "View");
        detailsView.OppNameLabel = Label(details.ViewRoot, "Name");
        Labels(detailsView, details.ViewRoot, "Depth", "Appeal", "Zeitgeist");

        timer.Root = Child(go, "Timer");
        timer.DurationImage = Child<Image>(timer.Root, "Duration");
        timer.WorkImage = Child<Image>(timer.Root, "Work");
        location.WorkerHead = Child<Image>(go, "WorkerHead");
        location.PromptText = Label(go, "Prompt", "Drag a reporter here").gameObject;
        Child<LocationDragArea>(go, "DragArea").TheLocation = location;

        location.NewOpportunityAudio = Child<AudioSource>(go, "NewOpportunity");
        location.StoryCreatedAudio = Child<AudioSource>(go, "StoryCreated");
        details.ShowAudio = Child<AudioSource>(go, "Show");
        details.HideAudio = Child<AudioSource>(go, "Hide");
    }

    private static Opportunity Opportunity(string name, string headline, string description, float depth, float appeal, float zeitgeist, StoryTag tag, bool repeatable = true)
    {
        var opportunity = ScriptableObject.CreateInstance<Opportunity>();
        opportunity.DisplayName = name;
        opportunity.Headline = headline;
        opportunity.Description = description;
        opportunity.Depth = depth;
        opportunity.Appeal = appeal;
        opportunity.Zeitgeist = zeitgeist;
        opportunity.Tags.Add(tag);
        opportunity.Repeatable = repeatable;
        return opportunity;
    }

    private static ConsontantVowel Syllables(int minLength, int maxLength)
    {
        var generator = ScriptableObject.CreateInstance<ConsontantVowel>();
        generator.MinLength = minLength;
        generator.MaxLength = maxLength;
        return generator;
    }

    private static GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    private static T Child<T>(GameObject parent, string name) where T : Component => Child(parent, name).AddComponent<T>();

    private static TMP_Text Label(GameObject parent, string name, string text = null)
    {
        var label = Child<TMP_Text>(parent, name);
        label.text = text;
        return label;
    }

    /// <summary>A label for each name, set in the target's field NameLabel, or Name where there is no such field.</summary>
    private static void Labels(Component target, GameObject parent, params string[] names)
    {
        foreach (var name in names)
        {
            var field = target.GetType().GetField(name + "Label") ?? target.GetType().GetField(name);
            field.SetValue(target, Label(parent, name));
        }
    }
}
