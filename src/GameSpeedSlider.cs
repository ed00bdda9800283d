/*
 * Copies the slider's value into GameManager.GameSpeed every frame, so the slider directly drives
 * game speed.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class GameSpeedSlider : MonoBehaviour
{
    private Slider theSlider;
    private void Start()
    {
        theSlider = GetComponent<Slider>();
    }
    private void Update()
    {
        Singleton<GameManager>.Instance.GameSpeed = theSlider.value;
    }
}
