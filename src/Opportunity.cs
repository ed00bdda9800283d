/*
 * A designer-made opportunity asset that GenerateStory turns into a Story by scaling its base
 * scores with the worker's modifiers. Story is the plain record that then flows through the
 * objective lists and onto the publication screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu]
public class Opportunity : ScriptableObject
{
    public string DisplayName;
    public string Headline;

    [TextArea]
    public string Description;

    [Tooltip("in days")]
    public float Duration = 7f;
    [Tooltip("in days")]
    public float WorkTime = 2f;

    public float Depth = 1f;
    public float Appeal = 1f;
    public float Zeitgeist = 1f;

    public List<StoryTag> Tags = new List<StoryTag>();

    public bool Repeatable = true;

    public Story GenerateStory(Worker worker)
    {
        var story = new Story();

        story.Headline = Headline;
        story.Description = Description;

        story.Byline = "by " + worker.Name;

        story.Depth = Depth * worker.DepthMod;
        story.Appeal = Appeal * worker.AppealMod;
        story.Zeitgeist = Zeitgeist * worker.ZeitgeistMod;

        // Any shared tag earns a 10% bonus on all three scores, and more matches add nothing.
        // Example: Depth 1 with DepthMod 1.5 gives 1.5, then 1.65.
        if (Tags.Any(tag => worker.Specialities.Contains(tag)))
        {
            story.Depth *= 1.1f;
            story.Appeal *= 1.1f;
            story.Zeitgeist *= 1.1f;
        }

        return story;
    }
}
public class Story
{
    public string Headline;
    [TextArea]
    public string Description;
    public string Byline;

    public float Depth;
    public float Appeal;
    public float Zeitgeist;

    public DateTime PublishDate;
}
