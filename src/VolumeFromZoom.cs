/*
 * Sets the audio volume from the camera's orthographic size, mapped linearly between MinZoom and
 * MaxZoom and optionally inverted.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class VolumeFromZoom : MonoBehaviour
{
    public float MinZoom;
    public float MaxZoom;

    public bool InvertVolume;

    public Camera TargetCamera;

    private AudioSource theSource;

    private void Start()
    {
        theSource = GetComponent<AudioSource>();
    }
    
	void Update ()
    {
        // Example: MinZoom 5, MaxZoom 15 and a size of 10 give 0.5. Sizes outside the range clamp
        // to 0 or 1 on the next line.
        float volume = (TargetCamera.orthographicSize - MinZoom) / (MaxZoom - MinZoom);
        volume = Mathf.Clamp01(volume);
        if (InvertVolume)
        {
            volume = 1 - volume;
        }

        theSource.volume = volume;
    }
}
