/*
 * World-space card with a button that toggles its details view, keeping only one view open at a
 * time through a static field. Both canvases re-sort every frame from the object's height so that
 * lower objects draw over higher ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldspaceDetailsView : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance: it records which view is open so that opening another view can
    /// close it.
    /// </summary>
    private static WorldspaceDetailsView ActiveView;

    public Canvas ButtonCanvas;
    public Canvas DetailsCanvas;
    public Button ShowViewButton;
    public GameObject ViewRoot;
    public AudioSource ShowAudio;
    public AudioSource HideAudio;

    private bool showing = false;

    private int baseButtonDepth;
    private int baseDetailsDepth;

    private void Start()
    {
        ViewRoot.SetActive(false);
        ShowViewButton.onClick.AddListener(ToggleVisibility);
        // The base sorting orders are captured once and used as offsets in Update.
        baseButtonDepth = ButtonCanvas.sortingOrder;
        baseDetailsDepth = DetailsCanvas.sortingOrder;
    }

	private void Update ()
	{
        // Each unit of height lowers the sort order by 100: a y of 1.5 subtracts 150, so lower
        // objects draw on top.
        ButtonCanvas.sortingOrder = baseButtonDepth - (int)(transform.position.y * 100);
        DetailsCanvas.sortingOrder = baseDetailsDepth - (int)(transform.position.y * 100);
    }

    private void ToggleVisibility()
    {
        if (showing)
        {
            Hide();
        }
        else
        {
            Show();
        }
    }

    public void Show()
    {
        if (!showing)
        {
            ShowAudio.Play();
            ViewRoot.SetActive(true);
            showing = true;
            // The view that was open is closed directly, without playing its hide sound.
            if (ActiveView != null && ActiveView != this)
            {
                ActiveView.ViewRoot.SetActive(false);
                ActiveView.showing = false;
            }

            ActiveView = this;
        }
    }

    public void Hide()
    {
        if (showing)
        {
            HideAudio.Play();
            ViewRoot.SetActive(false);
            showing = false;
            // The static field is cleared only if it still points to this view, so a newer open
            // view stays recorded.
            if (ActiveView == this)
            {
                ActiveView = null;
            }
        }
    }
}
