/*
 * Checks the game's rules that need no scene: name generators, worker level-ups, and how an
 * opportunity turns a worker into a story. Each generator is made with
 * ScriptableObject.CreateInstance, set up by a lambda, and then asked to Generate with a fallback
 * string and a random source. Parallel runs are off for the whole assembly, because the scene
 * tests set the static Player.Out and build the scene behind static singletons.
 */
using System.Collections.Generic;
using System.Linq;
using NameGenToolkit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The rules that need no scene: the name generators, workers and stories.</summary>
public class RulesTests
{
    /// <summary>
    /// Seeded, so runs repeat, but shared by every test, so the draws a test sees depend on which
    /// tests ran first; each assertion below holds for any draw.
    /// </summary>
    private static readonly System.Random random = new System.Random(7);

    private static T Make<T>(System.Action<T> setup) where T : NameGenerator
    {
        var generator = ScriptableObject.CreateInstance<T>();
        setup(generator);
        return generator;
    }

    private static StringList Strings(params string[] strings) => Make<StringList>(g => g.Strings = strings);

    [Fact]
    public void ConsonantVowelAlternatesFromACapitalConsonant()
    {
        var name = Make<ConsontantVowel>(g => g.MaxLength = 5).Generate("", random);
        Assert.Equal(5, name.Length);
        // Capital consonant first, then vowel and lower-case consonant in turn; y counts as a
        // vowel, and neither consonant set has w or y.
        Assert.Matches("^[BCDFGHJKLMNPQRSTVXZ][aeiouy][bcdfghjklmnpqrstvxz][aeiouy][bcdfghjklmnpqrstvxz]$", name);
    }

    [Fact]
    public void ListsAndNumbersPickWithinTheirRange()
    {
        Assert.Contains(Strings("Ann", "Lee").Generate("", random), new[] { "Ann", "Lee" });
        // With Min and Max both 4 the only result is "4", so Max is included.
        Assert.Equal("4", Make<RandomInteger>(g => { g.Min = 4; g.Max = 4; }).Generate("", random));
        Assert.Equal("b", Make<SimpleTextFile>(g => { g.Source = new TextAsset("b\r\n"); }).Generate("", random));
        // With OnlyNewLines the comma stays inside the entry, so the single line comes back whole
        // as "a,b"; the trailing line break is dropped in both cases.
        Assert.Equal("a,b", Make<SimpleTextFile>(g => { g.Source = new TextAsset("a,b\r\n"); g.Mode = SimpleTextFile.DelimeterMode.OnlyNewLines; }).Generate("", random));
    }

    [Fact]
    public void CombinersJoinTheirSources()
    {
        var sources = new List<NameGenerator> { Strings("Ann"), Strings("Lee") };
        Assert.Equal("Ann Lee", Make<Stapler>(g => g.Sources = sources).Generate("", random));
        Assert.Equal("Lee, Ann", Make<FormatStapler>(g => { g.Sources = sources; g.FormatString = "{1}, {0}"; }).Generate("", random));
        Assert.Equal("Ann-Ann-Ann", Make<Repeater>(g => { g.Source = sources[0]; g.Min = 3; g.Max = 3; g.Separator = "-"; }).Generate("", random));
        Assert.Contains(Make<RandomSelector>(g => g.Sources = sources).Generate("", random), new[] { "Ann", "Lee" });
        // Weights are the list index, so Ann has 0 and Lee has 1; twenty draws that all give Lee
        // show that a zero weight is never picked.
        var weighted = Make<WeightedRandomSelector>(g => g.Sources = sources.Select((s, i) => new WeightedRandomSelector.WeightedSource { Source = s, Weight = i }).ToList());
        Assert.All(Enumerable.Range(0, 20), _ => Assert.Equal("Lee", weighted.Generate("", random)));
    }

    [Fact]
    public void MisconfiguredGeneratorsGiveTheDefault()
    {
        // Each entry breaks one requirement: a zero minimum length, an empty list, no sources, a
        // null source, a repeater with no source or with a zero maximum, a default weighted entry,
        // no text asset, or an asset holding only separators.
        var broken = new NameGenerator[]
        {
            Make<ConsontantVowel>(g => g.MinLength = 0),
            Strings(),
            Make<Stapler>(g => { }),
            Make<FormatStapler>(g => g.Sources.Add(null)),
            Make<RandomSelector>(g => { }),
            Make<Repeater>(g => { }),
            Make<Repeater>(g => { g.Source = Strings("x"); g.Max = 0; }),
            Make<WeightedRandomSelector>(g => g.Sources.Add(new WeightedRandomSelector.WeightedSource())),
            Make<SimpleTextFile>(g => { }),
            Make<SimpleTextFile>(g => g.Source = new TextAsset(",\n,")),
        };
        // Null is passed as the random, so each of these must return the fallback without drawing
        // from that argument.
        Assert.All(broken, generator => Assert.Equal("default", generator.Generate("default", null)));
    }

    [Fact]
    public void WorkersLevelUpKeepingSurplusXPUpToTheMaximum()
    {
        var worker = new Worker();
        worker.Setup(1.2f, 1, 2, 3, 2);
        worker.XP = 2100;
        // At level 2, 2100 XP pays for one level and leaves 100. Speed goes from 1.2 to 1.5, and
        // each of the other three attributes rises by 3.
        worker.LevelUp();
        Assert.Equal((3, 100), (worker.Level, worker.XP));
        Assert.Equal(1.5f, worker.Speed, 4);
        Assert.Equal((4, 5, 6), (worker.Diligence, worker.Creativity, worker.Wit));
        worker.Specialities.Add(StoryTag.Crime);
        Assert.Equal(1600, worker.Salary);
        // At MAX_LEVEL no amount of XP allows another level.
        worker.Setup(1, 1, 1, 1, Worker.MAX_LEVEL);
        worker.XP = 99999;
        Assert.False(worker.CanLevel);
    }

    [Fact]
    public void StoriesTakeTheWorkersModifiersAndASpecialityBonus()
    {
        var opportunity = ScriptableObject.CreateInstance<Opportunity>();
        opportunity.Depth = 2;
        opportunity.Tags.Add(StoryTag.Sport);
        var worker = new Worker { Name = "Ann" };
        worker.Setup(1, 3, 1, 1, 1);
        var story = opportunity.GenerateStory(worker);
        Assert.Equal("by Ann", story.Byline);
        // With the second Setup value at 3, depth 2 is scaled by 1.4. At 362, a speciality that
        // matches the opportunity's tag scales it by a further 1.1.
        Assert.Equal(2 * 1.4f, story.Depth, 4);
        Assert.Equal(1.2f, story.Appeal, 4);
        worker.Specialities.Add(StoryTag.Sport);
        Assert.Equal(2 * 1.4f * 1.1f, opportunity.GenerateStory(worker).Depth, 4);
    }
}
