/*
 * Shows ObjectiveManager's subscriber count in this object's text component, refreshed every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[RequireComponent(typeof(TMP_Text))]
public class SubscribersDisplay : MonoBehaviour
{
	void Update ()
    {
        GetComponent<TMP_Text>().text = Singleton<ObjectiveManager>.Instance.Subscribers.ToString();
	}
}
