/*
 * Sets the slider to the time left until the next publish as a fraction of a week (604800
 * seconds).
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class TimeUntilNextPublish : MonoBehaviour
{
	void Update ()
    {
        GetComponent<Slider>().value = (float)(Singleton<GameManager>.Instance.NextPublishTime - Singleton<GameManager>.Instance.Now).TotalSeconds / 604800f;
    }
}
