/// <summary>
/// The beats a story can belong to and a worker can specialise in.
/// </summary>
public enum StoryTag
{
    Politics,
    Crime,
    Business,
    Sport,
    Culture
}
