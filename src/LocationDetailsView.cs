/*
 * Each frame, keeps a location's detail labels in step with its active opportunity, and makes the
 * show button clickable only while one exists. With no opportunity, the labels keep the last
 * values they were given.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

[RequireComponent(typeof(Location))]
public class LocationDetailsView : MonoBehaviour
{
    public Button ShowViewButton;
    public TMP_Text OppNameLabel;
    public TMP_Text DepthLabel;
    public TMP_Text AppealLabel;
    public TMP_Text ZeitgeistLabel;
    private Location theLocation;

    private void Start()
    {
        theLocation = GetComponent<Location>();
    }

    private void Update()
    {
        ShowViewButton.interactable = theLocation.ActiveOpportunity != null;
        if (theLocation.ActiveOpportunity != null)
        {
            var opp = theLocation.ActiveOpportunity;
            OppNameLabel.text = opp.DisplayName;
            DepthLabel.text = "Depth: " + opp.Depth;
            AppealLabel.text = "Appeal: " + opp.Appeal;
            ZeitgeistLabel.text = "Zeitgeist: " + opp.Zeitgeist;
        }
    }
}
