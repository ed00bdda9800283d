/*
 * Shows one published story's headline, byline and description on the results screen.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PublishScreenStorySlot : MonoBehaviour
{
    public TMP_Text Headline;
    public TMP_Text Byline;
    public TMP_Text DescriptionLabel;

    public void Setup(Story story)
    {
        Headline.text = story.Headline;
        Byline.text = story.Byline;
        DescriptionLabel.text = story.Description;
    }
}
