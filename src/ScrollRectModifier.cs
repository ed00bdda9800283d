/*
 * Multiplies the scroll rect's sensitivity by 50 once, at start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ScrollRectModifier : MonoBehaviour
{
    void Start()
    {
        GetComponent<ScrollRect>().scrollSensitivity *= 50f;
    }
}
