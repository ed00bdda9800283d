/*
 * Plays the shared click sound through the ButtonClickSFX singleton whenever the Button on the
 * same object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonClick : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        Singleton<ButtonClickSFX>.Instance.Play();
    }
}
