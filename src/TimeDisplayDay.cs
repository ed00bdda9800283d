/*
 * Shows the game's current date in long date form, refreshed every frame.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(TMP_Text))]
public class TimeDisplayDay : MonoBehaviour
{
	void Update ()
    {
        GetComponent<TMP_Text>().text = Singleton<GameManager>.Instance.Now.ToLongDateString();
	}
}
