/*
 * Asset that creates a Worker with a generated name, stats drawn at random from the configured
 * ranges, an optional speciality, and a portrait not yet given to another worker. The record of
 * used portraits lasts across calls until Reset clears it.
 */
using NameGenToolkit;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu]
public class WorkerGenerator : ScriptableObject
{
    public List<Sprite> Sprites = new List<Sprite>();
    /// <summary>
    /// NonSerialized keeps the used-sprite record out of the saved asset data.
    /// </summary>
    [System.NonSerialized] private List<Sprite> usedSprites = new List<Sprite>();

    public NameGenerator NameGen;
    public float MinSpeed = 0.5f;
    public float MaxSpeed = 2;
    public int MinDiligence = 1;
    public int MaxDiligence = 5;
    public int MinCreativity = 1;
    public int MaxCreativity = 5;
    public int MinWit = 1;
    public int MaxWit = 5;
    public int MinLevel = 1;
    public int MaxLevel = 2;
    [Range(0, 1)]
    public float SpecialityChance = 0.5f;

    public Worker Generate()
    {
        Worker worker = new Worker();
        worker.Name = NameGen.Generate();

        // Integer Random.Range excludes its maximum, so the + 1 makes MaxLevel reachable. The
        // default range gives level 1 or 2.
        int level = Random.Range(MinLevel, MaxLevel + 1);
        // The float overload includes both ends, so no + 1 is needed.
        float speed = Random.Range(MinSpeed, MaxSpeed);
        int diligence = Random.Range(MinDiligence, MaxDiligence + 1);
        int creativity = Random.Range(MinCreativity, MaxCreativity + 1);
        int wit = Random.Range(MinWit, MaxWit + 1);
        worker.Setup(speed, diligence, creativity, wit, level);

        if (Random.Range(0f, 1f) < SpecialityChance)
        {
            // Draws one of the StoryTag values 0 through 4.
            StoryTag tag = (StoryTag)Random.Range(0, 5);
            worker.Specialities.Add(tag);
        }

        // Once every sprite has been used, later workers get no Image until Reset is called.
        var unusedSprites = Sprites.Where(sprite => !usedSprites.Contains(sprite));
        if (unusedSprites.Count() > 0)
        {
            // The overload without a random uses Unity's shared generator.
            var choice = Extensions.RandomElement(unusedSprites);
            usedSprites.Add(choice);
            worker.Image = choice;
        }
        return worker;
    }

    public void Reset()
    {
        usedSprites.Clear();
    }
}
