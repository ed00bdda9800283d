/*
 * Draws a location's timers each frame: the root shows only with an active opportunity, one image
 * fills with the time left and the other with work progress.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Location))]
public class LocationTimerVisuals : MonoBehaviour
{
    public GameObject Root;
    public Image DurationImage;
    public Image WorkImage;
    private Location theLocation;
    private void Start()
    {
        theLocation = GetComponent<Location>();
    }

    private void Update()
    {
        Root.SetActive(theLocation.ActiveOpportunity != null);
        DurationImage.fillAmount = theLocation.OpportunityTimeRemaining;
        WorkImage.fillAmount = theLocation.WorkProgress;
    }
}
